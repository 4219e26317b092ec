/*
 * Spawns a child copy of effect here whenever the linked BaseQTE fails or gets a repeat press, as
 * chosen by type at Start.
 */
using UnityEngine;

public class QTEEffectSpawner : MonoBehaviour
{

    public QTEEffectType type;
    public BaseQTE qte;
    public GameObject effect;
    
	void Start ()
	{
	    switch (type)
	    {
	        case QTEEffectType.Failed:
                qte.onFailed += QTEEffect;
	            break;
	        case QTEEffectType.Trigger:
	            qte.onTrigger += QTEEffect;
	            break;
	    }
	}

    void QTEEffect(BaseQTE qte)
    {
        GameObject go = Instantiate(effect, transform.position, transform.rotation) as GameObject;
        // Parenting without keeping world position, then setting position and scale, puts the copy
        // here at unit local scale.
        go.transform.SetParent(transform, false);
        go.transform.position = transform.position;
        go.transform.localScale = Vector3.one;
    }
}
