using UnityEngine;
using UnityEngine.UI;
using AC;

/// <summary>
/// Shows a note's text and background over a paused game through the scene's single NoteView,
/// reached by the static Show. Show fills in the content, stops AC gameplay and sets time scale to
/// 0; Close, called by Cancel or a button, restores both and hides the view.
/// </summary>
public class NoteView : MonoBehaviour
{
    static NoteView current;
    public RawImage background;
    public Text textView;
    public Cutscene showCutscene;
    public Cutscene closeCutscene;
    public Canvas canvas;
    public Texture2D defaultBackground;
    
    void Awake()
    {
        // Registers and hides itself, so the object must start active for Awake to run.
        current = this;
        gameObject.SetActive(false);
        canvas.enabled = true;
    }

    void Setup(string fileName, Texture2D backgroundImage)
    {
        if(background)
        {
            if (backgroundImage)
            {
                background.texture = backgroundImage;
            }
            else
            {
                background.texture = defaultBackground;
            }
        }

        // Falls back to "ru" only when no settings instance exists.
        var lang = GameSettings.current ? GameSettings.current.MapLanguage(GameSettings.current.language) : "ru";

        // With language "en" and file "letter1" this loads Notes/en/letter1 from Resources; a
        // missing asset shows the file name itself.
        var pathToTextAsset = "Notes/" + lang + "/" + fileName;
        var textAsset = Resources.Load<TextAsset>(pathToTextAsset);
        if (textAsset)
        {
            textView.text = textAsset.text;
        }
        else
        {
            textView.text = fileName;
        }
        gameObject.SetActive(true);
    }

    public static void Show(string fileName, Texture2D backgroundImage)
    {
        if(current)
        {
            current.Setup(fileName, backgroundImage);

            KickStarter.stateHandler.SetACState(false);
            KickStarter.playerInput.SetTimeScale(0);
            if (current.showCutscene)
            {
                current.showCutscene.Interact();
            }
        }
        else
        {
            Debug.LogError("You should have NoteView in scene and it should be enabled by default!!!");
        }
    }

    private void Update()
    {
        if(KickStarter.playerInput.InputGetButtonDown("Cancel"))
        {
            Close();
        }
    }

    public void Close()
    {
        KickStarter.stateHandler.SetACState(true);
        KickStarter.playerInput.SetTimeScale(1);
        gameObject.SetActive(false);
        if (closeCutscene)
        {
            closeCutscene.Interact();
        }
    }
    
}
