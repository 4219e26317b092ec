/*
 * Turns a clock's minute and hour hands, and an optional pendulum, from two counters that grow
 * every frame by scaled time; the hands are found by child name in Start.
 */
using UnityEngine;

public class Clock : MonoBehaviour {
	public bool hasPendulum;
	public float timeHours;
	public float timeMinutes;
	public float timeSpeed = 1f;
	
	private Transform pointerMinutes;
	private Transform pointerHours;
	private Transform pendulum;
	
	private float pendulumAngle;
	
	// Use this for initialization
	void Start () {
		pointerMinutes = transform.Find("minutenzeiger");
		pointerHours = transform.Find("stundenzeiger");
		if (hasPendulum) {
			pendulum = transform.Find("pendel");
		}
	}
	
	// Update is called once per frame
	void Update () {
		timeMinutes += Time.deltaTime * timeSpeed / 60f;
		timeHours += Time.deltaTime * timeSpeed / 3600f;
		
		
		float rotMinutes = 6f * (int) timeMinutes;
		// Both hands step in whole units. With timeHours 3.7 and timeMinutes 30.4 the hour hand is
		// at 30 * 3 + 0.5 * 30 = 105 degrees and the minute hand at 180 degrees.
		float rotHours = 30f * (int) timeHours + .5f * ((int) timeMinutes % 60);
		
		pointerMinutes.localEulerAngles = new Vector3(0f, 0f, rotMinutes);
		pointerHours.localEulerAngles = new Vector3(0f, 0f, rotHours);
		
		
		if (hasPendulum) {
			pendulum.transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Sin(pendulumAngle) * 4f);
			pendulumAngle = pendulumAngle + Time.deltaTime * 4f % 360f;
		}
	}
}
