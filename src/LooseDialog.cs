/*
 * Hides itself at start, and when the linked puzzle raises onLose, hides gameObj and shows itself
 * as the lose dialog.
 */
using UnityEngine;

public class LooseDialog : MonoBehaviour
{

    public BasePuzzle gameLogic;
    public GameObject gameObj;
    // Use this for initialization
    void Start()
    {
        if (gameLogic is BasePuzzle)
        {
            gameLogic.onLose += puzzle =>
            {
                gameObj.SetActive(false);
                gameObject.SetActive(true);
            };
        }
        gameObject.SetActive(false);

    }

}
