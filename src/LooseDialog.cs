using UnityEngine;

/// <summary>
/// Hides the game object and shows this dialog when the puzzle loses; hidden itself from the start.
/// </summary>
public class LooseDialog : MonoBehaviour
{

    public BasePuzzle gameLogic;
    public GameObject gameObj;
    // Use this for initialization
    void Start()
    {
        if (gameLogic is BasePuzzle)
        {
            // A puzzle that is not PlateConnectDynamic makes this null and the subscription
            // throws.
            var l = gameLogic as PlateConnectDynamic;
            l.onLose += @static =>
            {
                gameObj.SetActive(false);
                gameObject.SetActive(true);
            };
        }
        gameObject.SetActive(false);

    }

}
