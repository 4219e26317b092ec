/*
 * Starts the linked BaseQTE as soon as this object starts.
 */
using UnityEngine;

public class QTETest : MonoBehaviour
{
    public BaseQTE qte;

	void Start ()
	{
	    qte.QTEStart();
	}
}
