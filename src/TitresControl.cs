/*
 * Plays credits: a coroutine started on Start shows one TitreView per Team entry for TimeShow
 * seconds each, destroying it before the next, then runs OnEndCutscene if one is set.
 */
using System.Collections;
using System.Collections.Generic;
using AC;
using UnityEngine;

[System.Serializable]
public class NamePosition
{
    /// <summary>
    /// One credit entry; Name is edited as a multi-line text area.
    /// </summary>
    public string Position;
    [TextArea(2, 10)]
    public string Name;
}

public class TitresControl : MonoBehaviour
{
    public GameObject ParentForTitres;
    public GameObject PrefabTitre;
    public float      TimeShow;
    public Cutscene   OnEndCutscene;
    public List<NamePosition> Team;

    private int  _currentMember = 0;

    public void Start()
    {
        StartCoroutine( ShowTitres() );
    }

    private IEnumerator ShowTitres()
    {
        // Team.Count is read on each pass, so entries added during playback are shown too; an
        // empty Team goes straight to the cutscene.
        while ( _currentMember < Team.Count )
        {
            GameObject go = Instantiate( PrefabTitre );
            go.transform.SetParent( ParentForTitres.transform, false );
            go.GetComponent< TitreView >().Init( Team[ _currentMember ].Name, Team[ _currentMember ].Position );
            _currentMember++;
            yield return new WaitForSeconds( TimeShow );
            Destroy( go );
        }
        if ( OnEndCutscene != null )
        {
            OnEndCutscene.Interact();
        }
    }
}
