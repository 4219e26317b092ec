/*
 * A relay on each grid cell. GenerateGrid stores its coordinates and host, and PointerEnter and
 * OnClick pass them to the host's handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PathPuzzleGridElement : MonoBehaviour
{
    [HideInInspector]
    public PathPuzzle HostPuzzle;

    [HideInInspector]
    public int xPos;
    [HideInInspector]
    public int yPos;

    public void PointerEnter()
    {
        HostPuzzle.OnGridElementMouseEnter(xPos, yPos);
    }

    public void OnClick()
    {
        HostPuzzle.OnGridElementClick(xPos, yPos);
    }
}
