/*
 * Fills one credits entry's two Text fields with a member's name and position.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitreView : MonoBehaviour
{
    public Text Name;
    public Text Position;

    public void Init( string nameMember, string position )
    {
        Name.text     = nameMember;
        Position.text = position;
    }
}
