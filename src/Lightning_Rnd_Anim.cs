using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lightning_ rnd_ anim.
/// </summary>
public class Lightning_Rnd_Anim : MonoBehaviour
{
	/// <summary>
	/// The t life_ all.
	/// </summary>
	public float tLife_All;
	
	/// <summary>
	/// The t life_ update_min.
	/// </summary>
	public float tLife_Update_min;
	
	/// <summary>
	/// The t life_ update_max.
	/// </summary>
	public float tLife_Update_max;
	
	/// <summary>
	/// The t life_ start_min.
	/// </summary>
	public float tLife_Start_min;
	
	/// <summary>
	/// The t life_ start_max.
	/// </summary>
	public float tLife_Start_max;
	
	/// <summary>
	/// The objects_ rnd.
	/// </summary>
	public List<GameObject> Objects_Rnd = new List<GameObject>();
	
	
	/// <summary>
	/// The number of i eff.
	/// </summary>
	public int iEff_number;
	
	/// <summary>
	/// From_ position.
	/// </summary>
	public GameObject From_Pos;
	
	/// <summary>
	/// To_ position.
	/// </summary>
	public GameObject To_Pos;
	
	/// <summary>
	/// The rnd rot.
	/// </summary>
	public float Rnd_Rot;
	
	/// <summary>
	/// The rnd y.
	/// </summary>
	public float Rnd_Y;
	
	/// <summary>
	/// The t start.
	/// </summary>
	private float tStart;

	/// <summary>
	/// The t_up.
	/// </summary>
	private float t_up;

	/// <summary>
	/// if true the is start.
	/// </summary>
	private bool isStart;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// Turn the relative durations into absolute times once, so later checks compare directly
		// against Time.time.
		tLife_All = Time.time + tLife_All;
		tLife_Start_min = Time.time + tLife_Start_min;
		tLife_Start_max = Time.time + tLife_Start_max;
		
		tStart = Random.Range(tLife_Start_min, tLife_Start_max);
		t_up = tStart;
		
		// Keep the lifetime at least one second past the first burst, because repeat bursts stop
		// one second before the end.
		if (tLife_All <= tStart) {
			tLife_All = tStart + 1;
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		float fActualTime = Time.time;
		if(fActualTime >= tStart && !isStart)
		{
			// The bound is drawn again on every pass, so each burst is a random size, never below
			// two when iEff_number is 1 or more.
			for (int i=0; i<= Random.Range(1, iEff_number); i++)
			{
				// Each axis is picked separately between the two markers, so spawns fill the box
				// they span.
				GameObject bt = Instantiate(Objects_Rnd[Random.Range(0, Objects_Rnd.Count)], new Vector3(Random.Range(From_Pos.transform.position.x, To_Pos.transform.position.x), Random.Range(From_Pos.transform.position.y, To_Pos.transform.position.y), Random.Range(From_Pos.transform.position.z, To_Pos.transform.position.z)), Quaternion.identity) as GameObject;
				// Parenting lets the spawned effects go inactive along with this object at the
				// end.
				bt.transform.parent = transform;	
				// Yaw is widened by Rnd_Y: Rnd_Rot 10 and Rnd_Y 20 give pitch and roll ±10 and yaw
				// ±30 degrees.
				bt.transform.localRotation = Quaternion.Euler(new Vector3(Random.Range(-Rnd_Rot, Rnd_Rot), Random.Range(-(Rnd_Rot + Rnd_Y), Rnd_Rot + Rnd_Y), Random.Range(-Rnd_Rot, Rnd_Rot)));
				bt.SetActive(true);
			}
			t_up = Time.time + Random.Range(tLife_Update_min, tLife_Update_max);
			isStart = true;
		}
		
		// Repeat bursts stop one second before the lifetime ends.
		if (fActualTime >= t_up && fActualTime < tLife_All - 1) {
			for (int i=0; i<= Random.Range(1, iEff_number); i++)
			{	
				GameObject bt = Instantiate(Objects_Rnd[Random.Range(0, Objects_Rnd.Count)], new Vector3(Random.Range(From_Pos.transform.position.x, To_Pos.transform.position.x), Random.Range(From_Pos.transform.position.y, To_Pos.transform.position.y), Random.Range(From_Pos.transform.position.z, To_Pos.transform.position.z)), Quaternion.identity) as GameObject;
				bt.transform.parent = transform;	
				bt.transform.localRotation = Quaternion.Euler(new Vector3(Random.Range(-Rnd_Rot, Rnd_Rot), Random.Range(-(Rnd_Rot + Rnd_Y), Rnd_Rot + Rnd_Y), Random.Range(-Rnd_Rot, Rnd_Rot)));
				bt.SetActive(true);
			}
			
			t_up = Time.time + Random.Range(tLife_Update_min, tLife_Update_max);	
		}
		
		if (fActualTime >= tLife_All) {
			gameObject.SetActive(false);
		}
	}
}
