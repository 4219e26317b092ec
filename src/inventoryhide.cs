/*
 * Each frame, finds the object named InventoryUI and deactivates it while it is active.
 */
using UnityEngine;
public class InventoryHide : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

        var obj = GameObject.Find("InventoryUI");
        if (obj && obj.activeInHierarchy)
        {
            obj.SetActive(false);
        }
    }
}
