using UnityEngine;

public class AircraftObstacle : MonoBehaviour 
{
		public GameObject particles;
		public float slowdown = 20f;


		void OnTriggerEnter(Collider coll)
		{
				// Assumes anything tagged Player carries AircraftMovement.
				if(coll.tag == "Player")
				{
						AircraftMovement aircraftMovement = coll.gameObject.GetComponent<AircraftMovement>();
				        // Speed is never restored, and it stops at zero rather than turning back.
				        aircraftMovement.forwardSpeed = Mathf.Max(aircraftMovement.forwardSpeed - slowdown, 0f);
		
						if(particles)
						{
								Instantiate(particles, coll.transform.position, Quaternion.identity);
						}
				}
		}
}
