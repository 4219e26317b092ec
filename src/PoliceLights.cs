/*
 * Swaps two renderers' materials back and forth: after switchTime+offset seconds each shows the
 * other's material, and after twice that both get their own back and the timer restarts, so with
 * the defaults one cycle takes 1.2 seconds.
 */
using UnityEngine;

//Swaps the police light materials periodically.
public class PoliceLights : MonoBehaviour {

	public float switchTime=.5f;
	private float timer;
	public MeshRenderer redLight;
	public MeshRenderer blueLight;
	private Material tempRed;
	private Material tempBlue;
	public float offset=0.1f;

	void Start ()
	{
		//store existing material values.
		tempRed=redLight.material;
		tempBlue=blueLight.material;
	}

	void Update () 
	{
		timer+=Time.deltaTime;

		if(timer>=switchTime+offset)
		{
			if(redLight!=null&&blueLight!=null)
			{
				redLight.material=tempBlue;
				blueLight.material=tempRed;
				if(timer>=(switchTime+offset)*2)
				{
						if(redLight!=null&&blueLight!=null)
						{

							redLight.material=tempRed;
							blueLight.material=tempBlue;
							timer=0;
						}
				}
			}
		}
	}
}
