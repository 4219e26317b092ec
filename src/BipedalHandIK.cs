/*
 * Each frame, when a target object is set, moves the CCD IK solver's goal to that target's world
 * position.
 */
using UnityEngine;
using RootMotion.FinalIK;
using System.Security.Cryptography;

public class BipedalHandIK : MonoBehaviour
{
	public CCDIK ik;
	public GameObject target;
	public BoneMove moveFix;

	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (target)
		{
			ik.solver.SetIKPosition(target.transform.position);
		}
	}
}
