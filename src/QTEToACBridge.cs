/*
 * Forwards each BaseQTE event to an AC ActionList: Start subscribes five handlers, and each calls
 * Interact on its matching list only when one is assigned, so any list may be left empty.
 */
using UnityEngine;

public class QTEToACBridge : MonoBehaviour
{
    public BaseQTE qte;
    public AC.ActionList startInteraction;
    public AC.ActionList firstPress;
    public AC.ActionList trigger;
    public AC.ActionList completeInteraction;
    public AC.ActionList failedInteraction;

    /// <summary>
    /// Handlers are added in Start, so only events raised after this object's Start reach the
    /// lists.
    /// </summary>
    void Start()
    {
        qte.onStarted += QteOnOnStarted;
        qte.onCompleted += QteOnOnCompleted;
        qte.onFailed += QteOnOnFailed;
        qte.onFirstTrigger += QteOnOnFirstTrigger;
        // onTrigger fires for presses after the first; the first press goes to firstPress instead.
        qte.onTrigger += QteOnOnTrigger;
    }

    private void QteOnOnTrigger(BaseQTE baseQte)
    {
        if(trigger != null)
            trigger.Interact();
    }

    private void QteOnOnFirstTrigger(BaseQTE baseQte)
    {
        if(firstPress != null)
            firstPress.Interact();
    }

    void QteOnOnFailed(BaseQTE baseQte)
    {
        if (failedInteraction != null)
        {
            failedInteraction.Interact();
        }
    }

    void QteOnOnCompleted(BaseQTE baseQte)
    {
        if (completeInteraction != null)
        {
            completeInteraction.Interact();
        }
    }

    void QteOnOnStarted(BaseQTE baseQte)
    {
        if (startInteraction != null)
        {
            startInteraction.Interact();
        }
    }
}
