/*
 * Hides itself at start, and when the linked puzzle raises onWin, hides gameObj and shows itself
 * as the win dialog.
 */
using UnityEngine;

public class WinDialog : MonoBehaviour {

	public BasePuzzle gameLogic;
	public GameObject gameObj;
	// Use this for initialization
	void Start () {
		if (gameLogic is BasePuzzle) {
			gameLogic.onWin += puzzle => {
				gameObj.SetActive(false);
				gameObject.SetActive(true);

			};
		}
		gameObject.SetActive(false);

	}
	
}
