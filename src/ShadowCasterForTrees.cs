/*
 * Runs in edit mode as well as in play mode. Each frame it looks up the object tagged Sun and
 * turns this object to face the opposite yaw, with no pitch or roll.
 */
using UnityEngine;




[ExecuteInEditMode ()]

public class ShadowCasterForTrees : MonoBehaviour {

	

	private GameObject sunLocation;

	private Quaternion tempQ;

		

	void SetRotation()

	{

		if(sunLocation!=null)

		{

			tempQ.eulerAngles = new Vector3 (0,sunLocation.transform.rotation.eulerAngles.y+180,0);

			this.transform.rotation=tempQ;

		}

	}

	

	void Update () 

	{	

		sunLocation = GameObject.FindGameObjectWithTag("Sun");

		SetRotation();

	}

}
