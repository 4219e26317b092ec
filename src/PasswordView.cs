/*
 * Holds the text, count and mask character for a hidden password view; Start does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PasswordView : MonoBehaviour
{
	public Text viewText;
	public int symbolToHide = 3;
	public string hideTemplate = "#";

	void Start () {
	
	}
	
}
