using UnityEngine;

// Base behaviour whose localPosition and localScale pass straight through to its transform.
public class AObject : MonoBehaviour
{
    public Vector3 localPosition
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    public Vector3 localScale
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }
}
