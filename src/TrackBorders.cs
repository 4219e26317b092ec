/*
 * Spline helpers for a track: they look up tangents and positions along a looping CurvySpline and
 * pull a point back inside a corridor of width distance around it. OnDrawGizmos marks both
 * corridor edges in the editor every step units.
 */
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using UnityEngine;

public class TrackBorders : MonoBehaviour
{
	public CurvySpline spline;

	Vector3 curentSplinePoint;
	Vector3 targetSplinePoint;
	public float distance = 3f;

	public float step = 1;

	/// <summary>
	/// Moves distance ahead along the spline, wrapping at the end, from the point nearest to point.
	/// If point lies farther than distance from there, it is pulled along the same line to distance
	/// - 0.2 from that spot and the spline's direction there is returned; otherwise forward is
	/// returned unchanged. For example, with distance 3, a point 5 units away ends 2.8 away.
	/// </summary>
	public Vector3 TestDirection(ref Vector3 point, Vector3 forward)
	{
		Vector3 resulte = forward;

		float curPoint = spline.GetNearestPointTF(point);
		float distCur = spline.TFToDistance(curPoint);
		int dir = 1;
		Vector3 posOn = spline.Move(ref curPoint, ref dir, distance, CurvyClamping.Loop);
		Vector3 curTan = spline.GetTangentFast(curPoint);

		Quaternion q = Quaternion.FromToRotation(Vector3.forward, curTan);
		Vector3 normal = q * Vector3.right;
		Vector3 proj = Vector3.Project(posOn - point, normal);

		if (Vector3.Distance(posOn, point) > distance)
		{
			resulte = (q * Vector3.forward);

			point = Vector3.ClampMagnitude(point - posOn, distance - 0.2f) + posOn;
		}

		return resulte;
	}

	public Vector3 GetTangent(Vector3 point)
	{
		float curPoint = spline.GetNearestPointTF(point);
		Vector3 tangent = spline.GetTangentFast(curPoint);

		return tangent;
	}
	
	public Vector3 GetNearestSplinePos(Vector3 nearestPoint)
	{
		float curPoint = spline.GetNearestPointTF(nearestPoint);
		float distCur = spline.TFToDistance(curPoint);
		// Moves from TF 0 by the nearest point's arc distance, returning that spline position.
		return GetSplinePos(0f, distCur);
	}

	public Vector3 GetSplinePos(float tf, float distance)
	{
		int dir = 1;
		return spline.Move(ref tf, ref dir, distance, CurvyClamping.Loop);
	}

	private void OnDrawGizmos()
	{
		float _tf = 0f;
		int dir = 1;
		for (int i = 0; i < spline.Length / step; i++)
		{
			Vector3 posOn = spline.Move(ref _tf, ref dir, step * i, CurvyClamping.Loop);
			Vector3 curTan = spline.GetTangentFast(_tf);

			// _tf is reset to the start each iteration, because Move advances it by reference.
			_tf = 0f;

			if(_tf > 1)
			{
				break;
			}

			Quaternion q = Quaternion.FromToRotation(Vector3.forward, curTan);
			// q * Vector3.right is the horizontal side of the tangent, so these spheres mark the
			// corridor edges distance units to either side.
			Vector3 left = posOn + (q * Vector3.right) * distance;
			Vector3 right = posOn - (q * Vector3.right) * distance;

			Gizmos.color = Color.green;
			Gizmos.DrawSphere(left, 1);
			Gizmos.DrawSphere(right, 1);
		}
	}
}
