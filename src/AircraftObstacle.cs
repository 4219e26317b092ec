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
				        // Speed is never restored and may go to zero or negative after repeated
				        // hits.
				        aircraftMovement.forwardSpeed -= slowdown;
		
						if(particles)
						{
								Instantiate(particles, coll.transform.position, Quaternion.identity);
						}
				}
		}
}
