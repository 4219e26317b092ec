using AC;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	/// <summary>
	/// A chase camera that trails distance units behind the target's yaw, with height damped
	/// separately. Cursor input swings it up to AngleRoate degrees.
	/// </summary>
	public class MySmoothFollow01 : MonoBehaviour
	{

		// The target we are following
		[SerializeField]
		private Transform target;
		[SerializeField]
		private Transform viewTarget;
		// The distance in the x-z plane to the target
		[SerializeField]
		private float distance = 10.0f;
		// the height we want the camera to be above the target
		[SerializeField]
		private float height = 5.0f;
		[SerializeField]
		private float rotationDamping;
		[SerializeField]
		private float heightDamping;
		[SerializeField]
		private bool inverse;

		float curAngelY;

		public float AngleRoate = 20;
		public float SpeedRotate = 1.5f;

		float _currentAngleRoate;
		// Use this for initialization
		void Start() { }

		// Update is called once per frame
		void LateUpdate()
		{
			// Early out if we don't have a target
			if (!target)
				return;

			if(KickStarter.playerInput.InputGetAxis("CursorHorizontal") > 0.1f)
			{
				// The factor of 70 scales SpeedRotate into degrees per second. For example, 1.5
				// gives about 105 degrees per second.
				_currentAngleRoate = Mathf.MoveTowards(_currentAngleRoate, -AngleRoate, SpeedRotate * Time.deltaTime * 70);
			}
			else if (KickStarter.playerInput.InputGetAxis("CursorHorizontal") < -0.1f)
			{
				_currentAngleRoate = Mathf.MoveTowards(_currentAngleRoate, AngleRoate, SpeedRotate * Time.deltaTime * 70);
			}
			else
			{
				_currentAngleRoate = Mathf.MoveTowards(_currentAngleRoate, 0, SpeedRotate * Time.deltaTime * 70);
			}

			// Calculate the current rotation angles
			float wantedRotationAngle = target.eulerAngles.y + (inverse?180:0);
			float wantedHeight = target.position.y + height;

			float currentHeight = transform.position.y;

			curAngelY = Mathf.LerpAngle(curAngelY, wantedRotationAngle, rotationDamping * Time.deltaTime);

			// Damp the height
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

			// Convert the angle into a rotation
			Quaternion currentRotation = Quaternion.Euler(0, curAngelY + _currentAngleRoate, 0);

			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			transform.position = target.position;
			transform.position -= currentRotation * Vector3.forward*distance;

			// Set the height of the camera
			transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

			// Always look at the target
			transform.LookAt(viewTarget);
		}
	}
}
