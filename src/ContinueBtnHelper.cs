/*
 * Shows the continue button only when a save file exists, checked once on Awake.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class ContinueBtnHelper : MonoBehaviour
{
    public UnityEngine.UI.Button btn; 
    private void Awake()
    {
        btn.gameObject.SetActive( SavingManager.HaveSaves );
    }
}
