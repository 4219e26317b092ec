/*
 * Keeps a bone following the forearm's local rotation, turned by a fixed offset measured once at
 * Start.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BoneMove : MonoBehaviour {
	
	public Transform bone;
	public Transform hand;
	public Transform forearm;
	
	private Quaternion rot;
	private Quaternion delta;
	
	void Start () {
		// The offset turns the forearm's local up axis onto the bone's, so the bone keeps its
		// starting angle to the forearm.
		delta = Quaternion.FromToRotation(forearm.localRotation * Vector3.up, bone.localRotation * Vector3.up);
		rot = bone.localRotation;
	}
	
	void LateUpdate () {
		rot = delta * forearm.localRotation;
		bone.localRotation = rot;
	}
	
}
