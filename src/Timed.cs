using UnityEngine;

/// <summary>
/// Timed.
/// </summary>
public class Timed : MonoBehaviour {

	/// <summary>
	/// The m_ mat.
	/// </summary>
	public Material m_Mat;

	/// <summary>
	/// The time
	/// </summary>
	public float m_fTime;

	/// <summary>
	/// The m_ destruktion speed.
	/// </summary>
	public float m_fDestruktionSpeed = 0.1f;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	
		// Reading material gives this renderer its own copy, so the dissolve value never touches
		// other objects sharing the material.
		m_Mat = GetComponent<Renderer>().material;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
		// With speed 0.1, _Amount climbs to 1.5 and wraps to 0 every 15 seconds.
		m_fTime = m_fTime + Time.deltaTime * m_fDestruktionSpeed;
		if(m_fTime>=1.5f)
		{
			m_fTime = 0;
		}
		
		m_Mat.SetFloat("_Amount",m_fTime);
		
	}
}
