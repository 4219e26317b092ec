/*
 * Lets the player slow all game time with an on-screen slider.
 */
using UnityEngine;

public class RainGUI : MonoBehaviour {

	void Start () 
	{
	
	}

	private float currentTime = 1;



	void OnGUI()
	{

		GUI.Label(new Rect(15, 30, 120, 35), "Time");
		// The 0.02 lower bound means time slows but never stops completely.
		currentTime = GUI.HorizontalSlider(new Rect(50, 37, 120, 15), currentTime, 0.02f, 1);
		Time.timeScale = currentTime;

	} 
}
