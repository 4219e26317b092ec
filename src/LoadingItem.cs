/*
 * Shows a save slot's screenshot when the slot gains selection and publishes its ID through
 * LoadGamesScreen.loadGameID; losing selection clears both the preview and the ID to -1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LoadingItem : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    public AC.SaveFile file;
    public RawImage preview;

    public void OnSelect(BaseEventData eventData)
    {
        DoSelectNow();
    }

    public void OnDeselect(BaseEventData eventData)
    {
        LoadGamesScreen.loadGameID = -1;
        preview.texture = null;
    }

    public void DoSelectNow()
    {
        preview.texture = file.screenShot;
        if (file.screenShot)
        {
            // Width is height times the screenshot's aspect, so at a height of 200 a 1920x1080
            // shot gets about 356.
            preview.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, preview.rectTransform.sizeDelta.y * preview.texture.width / preview.texture.height);
        }
        LoadGamesScreen.loadGameID = file.ID;
    }
}
