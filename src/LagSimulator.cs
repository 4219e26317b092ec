/*
 * Burns CPU time each frame by computing a square root lagIterations times and discarding the
 * results.
 */
using UnityEngine;

public class LagSimulator : MonoBehaviour
{
    public int lagIterations = 10000;
	void Start () {
	
	}

	void Update () {
        for (int i = 0; i < lagIterations; i++)
        {
            float foo = Mathf.Sqrt(2147483648f);
        }
	}
}
