/*
 * Each time it is enabled, waits one frame and then copies Target's world position and rotation
 * onto this object.
 */
using UnityEngine;
using System.Collections;

public class CopyTransformTarget : MonoBehaviour {

    public GameObject Target;


    public void OnEnable() {
        StartCoroutine(Copy());
    }

    IEnumerator Copy() {
        yield return null;
        transform.position = Target.transform.position;

        transform.rotation = Target.transform.rotation;
    }
}
