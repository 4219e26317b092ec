using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Anim random play_1.
/// animation of random play_1.
/// </summary>
public class AnimRandomPlay_1 : MonoBehaviour {

	/// <summary>
	/// The name of the state.
	/// </summary>
	public List<string> nameState  = new List<string>();
	
	/// <summary>
	/// The length of the state.
	/// </summary>
	public List<float> lenghtState = new List<float>(); 
	
	/// <summary>
	/// The hide object.
	/// </summary>
	public GameObject  objHide;
	
	/// <summary>
	/// The animator.
	/// </summary>
	private Animator animator;

	/// <summary>
	/// The f pause.
	/// </summary>
	private float fPause;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		animator = GetComponent<Animator>();
		
		// Integer Random.Range excludes the upper bound, so every state can be picked; lenghtState
		// needs an entry per name, and an empty list fails here.
		int index = Random.Range(0, nameState.Count);
		// Absolute time after which objHide is destroyed.
		fPause = Time.time + lenghtState[index];
		
		animator.Play(nameState[index]);
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		float fActualTime = Time.time;
		if (fActualTime>= fPause) {
			Destroy(objHide); 
		}
	}
}
