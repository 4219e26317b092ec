/*
 * Blinks a grenade: the emissive power is set to 0 once blinkRate seconds pass, and set to 150
 * again at twice blinkRate, when the timer restarts.
 */
using UnityEngine;

//Handles the blinking of the grenade
public class GrenadeBlink : MonoBehaviour {

	public float blinkRate=.1f;
	private float timer;

	void Update ()
	{
		timer+=Time.deltaTime;
		if(timer>=blinkRate)
		{
			gameObject.GetComponent<MeshRenderer>().material.SetFloat("_Emissivepower",0);
			if(timer>=blinkRate*2)
			{
			gameObject.GetComponent<MeshRenderer>().material.SetFloat("_Emissivepower",150);
			timer=0;
			}
		}
	}
}
