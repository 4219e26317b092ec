using UnityEngine;

public class CursorAlignScript : MonoBehaviour {

	Camera cam;
	[SerializeField]
	float speed = 10f;

	// Use this for initialization
	void Start () {

		cam = Camera.main;

	}

	
	// Update is called once per frame
	void Update () {

		Ray rayFromMousePos = cam.ScreenPointToRay ( AC.KickStarter.playerInput.GetMousePosition());
		// The position terms cancel, so this is the normalized camera-to-cursor ray direction.
		Vector3 dirr = ( transform.position - transform.position + rayFromMousePos.direction ).normalized;
				
		
		Quaternion rotation = Quaternion.LookRotation ( dirr );
		// Eases toward the cursor; at speed 10 and 0.02-second frames, each frame turns a fifth of
		// the remaining angle.
		transform.rotation = Quaternion.Slerp ( transform.rotation , rotation , speed * Time.deltaTime );

	}


}
