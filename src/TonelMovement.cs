/*
 * Moves the object along its own facing and steers it back when it strays from a Curvy spline.
 * FixMovement finds the nearest spline point. If that point is farther than distance, the object
 * turns toward the point 0.1 further along the spline parameter.
 */
using UnityEngine;

using FluffyUnderware.Curvy;

public class TonelMovement : MonoBehaviour 
{
	public CurvySpline spline;
	private Vector3 curvePoint;
		public float speed = 5f;
		public float distance = 5f;
		public float sideSpeed = 5f;

		// Update is called once per frame
		void Update () 
		{
				transform.position += transform.forward * speed * Time.deltaTime;
				FixMovement();
		}

		void FixMovement()
		{
			float start_tf = spline.GetNearestPointTF(transform.position);
			int dir = 1;
			// A zero-length move only evaluates the point at start_tf, local to the spline.
			curvePoint = spline.transform.position + spline.MoveByFast(ref start_tf, ref dir, 0f); 
			if(Vector3.Distance(curvePoint, transform.position) > distance)
			{
				start_tf += 0.1f;
				Vector3 lookPoint = spline.transform.position + spline.MoveByFast(ref start_tf, ref dir, 0f); 
				transform.LookAt(lookPoint);
			}
		}


		void OnDrawGizmos()
		{
			Gizmos.color = Color.red;
			Gizmos.DrawSphere(curvePoint, 0.2f);
		}

}
