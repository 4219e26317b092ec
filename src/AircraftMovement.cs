/*
 * Flies an object along a Curvy spline using the player's axis input. Each frame the spline
 * parameter advances by forwardSpeed. Horizontal input builds a sideways offset in the spline's
 * orientation, and vertical input adjusts a height above the ground. Move places the object from
 * the spline point, that offset and the spline's position, then sets its y to the ground hit plus
 * the height.
 */
using UnityEngine;

using FluffyUnderware.Curvy;

public class AircraftMovement : MonoBehaviour 
{
		public CurvySpline spline;
    public Transform groundRaycastPoint;
		public float forwardSpeed = 10f;
		public float sidewaySpeed = 5f;
		public float sidewayMaxDistance = 5f;
		public float startHeight = 2f;
		public float fallSpeed = 2f;
		public float maxHeight = 5f;
		public float minHeight = 0.5f;
		public bool inverseX;
		public bool inverseY;
    public int moveDir = 1;

		private float height = 5f;
		private float mTF = 0f;

		private Vector3 shift;
		private Vector3 lastPos;
		
		// Update is called once per frame
		void Update () 
        {
            Move(Time.deltaTime, Input.GetAxis("Horizontal"),Input.GetAxis("Vertical"));
		}

		void Move(float deltaTime, float ctrlX, float ctrlY)
		{
				//Forward
				Vector3 verticalPos = spline.MoveByFast (ref mTF, ref moveDir, forwardSpeed * deltaTime, CurvyClamping.Clamp);
				Quaternion rotation = spline.GetOrientationFast (mTF);
				//Sideway
				if (inverseX)
						ctrlX = -ctrlX;
				if (inverseY)
						ctrlY = -ctrlY;
				shift += new Vector3 (ctrlX, 0, 0) * sidewaySpeed * deltaTime;

				height += ctrlY * sidewaySpeed * Time.deltaTime;
				// The height stays between minHeight and maxHeight, which are 0.5 to 5 by default.
				height = Mathf.Clamp (height, minHeight, maxHeight);

				// The offset length is capped, so with the default of 5 a shift of (7,0,0) becomes
				// (5,0,0).
				shift = Vector3.ClampMagnitude (shift, sidewayMaxDistance);

				// The spline point is local to the spline, so its position is added, and rotation
				// turns the offset to the path's side.
				transform.position = verticalPos + rotation * shift + spline.transform.position;
				transform.rotation = rotation;
		
				//UP_DOWN
				RaycastHit hitinfo;	
				// If nothing lies below, the height from the spline placement stays as it is.
				if( Physics.Raycast(groundRaycastPoint.position, Vector3.down, out hitinfo) )
				{
						Vector3 distance = hitinfo.point - transform.position;
						Vector3 targetPos = transform.position;
						targetPos.y = hitinfo.point.y + height;
           

						Vector3 zeroHeight = targetPos;
						zeroHeight.y = lastPos.y;

            transform.position = targetPos;

						Vector3.MoveTowards(targetPos, zeroHeight, fallSpeed * Time.deltaTime);
            lastPos = targetPos;
				}
		}
}
