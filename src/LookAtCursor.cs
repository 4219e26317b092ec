/*
 * Turns the up axis from this object's position, z dropped, toward the mouse's screen position.
 */
using UnityEngine;

public class LookAtCursor : MonoBehaviour
{
    void Update()
    {
        var pos = transform.position;
        pos.z = 0;
        transform.up = (Input.mousePosition - pos).normalized;
    }
}
