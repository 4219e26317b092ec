/*
 * Each frame, including in edit mode and while runScript is set, writes the player's world x and z
 * to _playerx and _playerz on the renderer's shared material.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlayerToShader : MonoBehaviour {
    public Transform playerGO;
    public bool runScript;

    void Update () {

        if(playerGO && runScript)
        {
            GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_playerx", playerGO.transform.position.x);
            GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_playerz", playerGO.transform.position.z);
        }
    }
}
