/*
 * Assigns the material passed by the caller to the referenced mesh renderer.
 */
using UnityEngine;

public class EventMaterialChanger : MonoBehaviour 
{
    public Material setMaterial;
    public MeshRenderer objectToInteract;

    public void SwitchMaterial(Material mat)
    {
        objectToInteract.material = mat;
    }
}
