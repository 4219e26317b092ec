using UnityEngine;

/// <summary>
/// Rotate around.
/// </summary>
public class RotateAround : MonoBehaviour
{
	/// <summary>
	/// The target.
	/// </summary>
    public Transform Target;
	
	/// <summary>
	/// The m_ target position.
	/// </summary>
	protected Vector3 m_TargetPosition;
	
	/// <summary>
	/// The speed.
	/// </summary>
    public float Speed = 1;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// The pivot is captured once, so later moves of Target are not followed.
		m_TargetPosition = Target.position;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
    void Update()
    {
        // Speed is degrees per second about world up: 36 gives one orbit every 10 seconds.
        transform.RotateAround(m_TargetPosition,Vector3.up,Time.deltaTime * Speed);
    }
}
