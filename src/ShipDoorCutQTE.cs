/*
 * Drives a door-cutting sequence: input is allowed startDelay seconds after Start, and from then
 * on the animator runs only while the stick points the way set by SetDirection. CuttingDone and
 * CutterOff run their ActionLists. Each frame only the image for the current direction is shown,
 * and none before input is allowed.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class ShipDoorCutQTE : MonoBehaviour
{
    public Animator animator;
    public float startDelay = 2.5f;
    public Image[] directions;

    /// <summary>
    /// Up to Right are 0 to 3 and index directions, so that array needs four images in this order;
    /// None matches no image.
    /// </summary>
    public enum Direction
    {
        None = -1,
        Up,
        Left,
        Down,
        Right
    }

    public ActionList doneCutscene;
    public ActionList cutterOff;
    private Direction direction;
    private bool alowed;
    public float deadZone = .3f;

    private void Start()
    {
        Invoke("AllowMove", startDelay);
    }

    void AllowMove()
    {
        alowed = true;
    }

    public void SetDirection(Direction dir)
    {
        direction = dir;
    }

    public void CuttingDone()
    {
        doneCutscene.Interact();
    }
    
    public void CutterOff()
    {
        cutterOff.Interact();
    }

    private void Update()
    {
        if (alowed)
        {
            float hor = Input.GetAxis("Horizontal");
            float ver = Input.GetAxis("Vertical");
            // Values inside deadZone count as zero: with deadZone 0.3, hor 0.2 and ver 0.9, hor is
            // zeroed and Up passes.
            if (Mathf.Abs(hor) < deadZone)
            {
                hor = 0;
            }
            if (Mathf.Abs(ver) < deadZone)
            {
                ver = 0;
            }
            switch (direction)
            {
                case Direction.Up:
                    animator.enabled = Mathf.Abs(hor) < 0.1f && ver > 0.1f;
                    break;
                case Direction.Down:
                    animator.enabled = Mathf.Abs(hor) < 0.1f && ver < -0.1f;
                    break;
                case Direction.Left:
                    animator.enabled = Mathf.Abs(ver) < 0.1f && hor < -0.1f;
                    break;
                case Direction.Right:
                    animator.enabled = Mathf.Abs(ver) < 0.1f && hor > 0.1f;
                    break;
                // With no direction set, the animator runs whatever the input.
                default:
                    animator.enabled = true;
                    break;
            }
        }
        
        for (int i = 0; i <= (int)Direction.Right; i++)
        {
            directions[i].gameObject.SetActive((int) direction == i && alowed);
        }
    }
}
