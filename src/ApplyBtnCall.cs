/*
 * Each frame, pressing the "Apply" input submits the assigned button as if it had been confirmed
 * through the UI event system.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ApplyBtnCall : MonoBehaviour
{
	public Button applybtn;
	private void Update()
	{
		if (Input.GetButtonDown("Apply") && applybtn)
		{
			var eventData = new BaseEventData(FindObjectOfType<EventSystem>());
			applybtn.OnSubmit(eventData);
		}
	}
}
