using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using Button = AC.Button;

public class PasswordHint : MonoBehaviour
{
	public Text[] hintViews;
	public string[] vars;

	public void Start()
	{
		for (int i = 0; i < hintViews.Length; i++)
		{
			// Each vars entry names the local variable shown in the hint with the same index; vars
			// must be at least as long as hintViews. A name not found is skipped, as PasswordPuzzle
			// skips it.
			var gVar = AC.KickStarter.localVariables.localVars.FirstOrDefault(e => e.label == vars[i]);
			if (gVar != null)
				hintViews[i].text = gVar.val.ToString();
		}
	}
}
