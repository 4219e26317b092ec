/*
 * Shows a radial menu of interaction buttons over a hotspot, built from the hotspot's use buttons
 * plus those inventory buttons whose item the player holds. Show records the hotspot, builds the
 * buttons and schedules ShowLate, which grows the circle with a tween. Hide shrinks it, either at
 * once or animated. Update keeps the circle over the hotspot on screen. It hides the menu when the
 * pointer leaves the circle or when one of its interactions starts running, and it maps four
 * gamepad buttons to menu slots. The deselected and isShown flags make repeated Hide calls do
 * nothing until Show runs again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AC;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InteractionMenu : MonoBehaviour
{
	public static InteractionMenu instance;
	public CanvasGroup canvasGroup;
	public Canvas canvas;
	public RectTransform circle;
	public UnityEngine.UI.Button[] buttons;
	public Sprite[] circleTextures;
	public Image circleImage;
	public float animationTime = 0.2f;
	public bool isShown {get; private set;}
	private Hotspot currentHotspot;
	List<AC.Button> allButtons = new List<AC.Button>();
	public bool deselected;
	public float actionVibroTime;
	public float actionVibroLeft;
	public float actionVibroRight;
	public float cirleMul = .5f;
	private GoTween tween;
	private Vector3 initialScale;

	private void Awake()
	{
		// isShown starts true so that Hide(false) below gets past its early-return guard and
		// collapses the circle; the hide tween then sets isShown to false.
		isShown = true;
		initialScale = circle.localScale;
		instance = this;
		Hide(false);
		for (int i = 0; i < buttons.Length; i++)
		{
			// The closure needs its own copy of the index; capturing i would hand every listener
			// the final loop value.
			int ind = i;
			buttons[i].onClick.AddListener(() => {
				// Slot ind of buttons matches allButtons[ind], because SetupMenu fills both in the
				// same order.
				KickStarter.playerInteraction.UseButton(currentHotspot, allButtons[ind]);
				Deselect();
			});

			// Leaving a button clears selectState, so UpdateSelection can hide the menu once the
			// pointer is also outside the circle. Each button must carry an EventTrigger
			// component.
			var trigger = new EventTrigger.Entry();
			trigger.eventID = EventTriggerType.PointerExit;
			trigger.callback.AddListener((a) => {
				SetSelectionState(false);
			});
			buttons[i].GetComponent<EventTrigger>().triggers.Add(trigger);
		}
	}
	private bool delayedShow;
	public void Show(Hotspot hotspot = null)
	{
		// Switching to a different hotspot collapses the old menu at once, without animation.
		if (currentHotspot!=hotspot)
		{
			Hide(true);
		}

		// While the player is still walking to this same hotspot, opening is postponed to
		// WaitMovement.
		if (currentHotspot==hotspot && KickStarter.playerInteraction.GetHotspotMovingTo() == hotspot)
		{
			StartCoroutine(WaitMovement());
			return;
		}
		currentHotspot = hotspot;
		SetupMenu();
		// Dropping any pending ShowLate and any running tween means rapid repeated calls produce a
		// single opening, 0.1 s after the last call.
		CancelInvoke("ShowLate");
		if (tween!=null)
		{
			Go.removeTween(tween);
			tween = null;
		}
		Invoke("ShowLate", 0.1f);
		deselected = false;
	}

	public IEnumerator WaitMovement()
	{
		// Polls once per frame; after the walk ends, the menu reopens only if this hotspot is
		// still the active one.
		while(KickStarter.playerInteraction.GetHotspotMovingTo() == currentHotspot)
		{
			yield return 0;
		}

		if (KickStarter.playerInteraction.GetActiveHotspot() == currentHotspot)
		{
			Show(currentHotspot);
		}
	}
	private void ShowLate()
	{
		UpdatePosition();
		// While an action list is running, the menu is not opened, and this call is not retried.
		if (KickStarter.actionListManager.haveActiveActions) return;

		// Hides the hotspot's own icon while the menu covers it; Hide turns it back on.
		currentHotspot.needToDrawIcon = false;
		// If deselected was set again before this delayed call, delayedShow makes Update call
		// ShowLate every frame until Select clears the flag.
		if (deselected)
		{
			delayedShow = true;
			return;
		}
		delayedShow = false;
		// The circle grows from zero to the scale captured in Awake. Input and raycasts are
		// enabled only when the tween completes.
		circle.transform.localScale = Vector3.zero;

		canvasGroup.alpha = 1f;

		SetSelectionState(false);
		if (tween!=null)
		{
			Go.removeTween(tween);
			tween = null;
		}
		tween = new GoTween(circle.transform, animationTime,
							new GoTweenConfig().scale(this.initialScale),
							( goTween ) =>
							{
							isShown = true;
							Go.removeTween( goTween );
							canvasGroup.interactable = true;
							canvasGroup.blocksRaycasts = true;
							} );
		Go.addTween( tween );
		tween.play();
	}
	private void SetupMenu()
	{
		var useButtons = currentHotspot.useButtons;
		var invButtons = currentHotspot.invButtons;

		// Use buttons come first, then inventory buttons for items in the runtime inventory.
		// Example: 2 use buttons and 3 inventory buttons, with one matching item held, give 3
		// slots and circleTextures[2].
		allButtons.Clear();
		allButtons.AddRange(useButtons);
		foreach (var invBtn in invButtons)
		{
			if (KickStarter.runtimeInventory.localItems.Any(e=>e.id == invBtn.invID))
			{
				allButtons.Add(invBtn);
			}
		}

		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].gameObject.SetActive(false);
		}

		// Only 1 to 4 entries are shown, so circleTextures is indexed by count minus one. With 0
		// or more than 4 entries, every button stays hidden and only a log line is written.
		if (allButtons.Count>0 && allButtons.Count<=4)
		{
			circleImage.sprite = circleTextures[allButtons.Count - 1];
			for (int i = 0; i < allButtons.Count; i++)
			{
				buttons[i].gameObject.SetActive(true);
				// The icon comes from the cursor manager, or else from the inventory item. If
				// neither is found, the RawImage keeps its earlier texture.
				CursorIcon icon = KickStarter.cursorManager.GetCursorIconFromID(allButtons[i].iconID);
				if (icon!=null)
				{
					buttons[i].GetComponent<RawImage>().texture = icon.texture;
				}
				else {
					InvItem item = KickStarter.inventoryManager.GetItem(allButtons[i].invID);
					if (item!=null)
					{
						buttons[i].GetComponent<RawImage>().texture = item.cursorIcon.texture;
					}

				}
				buttons[i].interactable = !allButtons[i].isDisabled;
                buttons[i].targetGraphic.raycastTarget = !ControlHelper.HaveJoystick();
			}
		} else
		{
			Debug.Log("Ipropriate interactions count for hotspot " + currentHotspot.name);
		}
	}
	private void UpdatePosition()
	{
		// Converts the world point to screen pixels, normalises it to 0..1, then scales it by the
		// canvas rect and lossyScale. Example: x 960 on a 1920-wide screen gives 0.5, which
		// becomes 640 on a 1280-wide canvas at scale 1.
		Vector3 pos = Camera.main.WorldToScreenPoint(currentHotspot.centrePoint ? currentHotspot.centrePoint.position : currentHotspot.transform.position);
		pos.x /= Screen.width;
		pos.y /= Screen.height;
		pos.z = 0;

		var rect = (this.canvas.transform as RectTransform).rect;
		pos.x *= rect.width * transform.lossyScale.x;
		pos.y *= rect.height * transform.lossyScale.y;

		circle.position = pos;
	}
	private void Update ()
	{
		if (currentHotspot!=null)
		{
			if (delayedShow)
            {
                ShowLate();
            }
            if (ControlHelper.HaveJoystick())
            {
                ControlHelper.SetCursorState(!isShown);
            }
			UpdatePosition();
			UpdateSelection();
			UpdateGamepad();
			// If any of this menu's interactions is running, the menu animates out; Hide's guard
			// makes later frames do nothing.
			bool haveActiveList = false;
			foreach (var item in allButtons)
			{
				haveActiveList |= KickStarter.actionListManager.IsListRunning(item.interaction);
			}

            foreach (var b in buttons)
            {
                b.GetComponent<RawImage>().raycastTarget = !ControlHelper.HaveJoystick();
            }

            if (haveActiveList)
			{
				Hide(false);
			}

		}
	}
	private void UpdateGamepad()
	{
		if (isShown)
		{
			// Joystick buttons 0, 1 and 2 pick slots 1, 2 and 3, and button 3 picks slot 0. Each
			// first checks that the slot exists and is enabled.
			if (Input.GetKeyDown(KeyCode.Joystick1Button0))
			{
				if (allButtons.Count > 1)
				if (!allButtons[1].isDisabled)
				{
					KickStarter.playerInteraction.UseButton(currentHotspot, allButtons[1]);
					Deselect();
				}
			}
			if (Input.GetKeyDown(KeyCode.Joystick1Button1))
			{
				if (allButtons.Count > 2)
				if (!allButtons[2].isDisabled)
				{
					KickStarter.playerInteraction.UseButton(currentHotspot, allButtons[2]);
					Deselect();
				}
			}
			if (Input.GetKeyDown(KeyCode.Joystick1Button2))
			{
				if (allButtons.Count > 3)
				if (!allButtons[3].isDisabled)
				{
					KickStarter.playerInteraction.UseButton(currentHotspot, allButtons[3]);
					Deselect();
				}
			}
			if (Input.GetKeyDown(KeyCode.Joystick1Button3))
			{
				if (allButtons.Count > 0)
				if (!allButtons[0].isDisabled)
				{
					KickStarter.playerInteraction.UseButton(currentHotspot, allButtons[0]);
					Deselect();
				}
			}
		}
	}
	private Vector3 circleCenter;
	private float circleRadius;
	public bool selectState;
	private void UpdateSelection()
	{
		circleCenter = circle.transform.position;
		// The radius is the rect width times the smaller of lossyScale x and z, times cirleMul.
		// Example: width 300, scale 1 and cirleMul 0.5 give 150.
		circleRadius = circle.rect.width * Mathf.Min(transform.lossyScale.x, transform.lossyScale.z) * cirleMul;
		if (isShown)
		{
			Vector2 mPos = KickStarter.playerInput.GetMousePosition();
			// A pointer outside the radius while no button is hovered hides the menu with
			// animation.
			if (Vector3.Distance(mPos, circleCenter) > circleRadius && !selectState)
			{
				Hide();
			}
		}
	}
	public float GetRadiusPixels()
	{
		return circle.rect.width * Mathf.Min(transform.lossyScale.x, transform.lossyScale.z) * cirleMul;
	}
	private void OnDrawGizmosSelected()
	{
		if (isShown)
		{
			Gizmos.DrawWireSphere(circleCenter, circleRadius);
		}
	}

	/// <summary>
	/// Only clears deselected; a deferred ShowLate then runs on the next Update.
	/// </summary>
	public void Select()
	{
		deselected = false;
	}
	public void Deselect()
	{
		if (isShown)
		{
			Hide(false);
		}
	}
	public void SetSelectionState(bool state)
	{
		selectState = state;
	}
	public void Hide(bool forced = false)
	{
		// The hotspot icon is restored even when the guard below returns early.
		if (currentHotspot)
		{
			currentHotspot.needToDrawIcon = true;
		}

		// Already hidden, or already hiding: nothing to do until Show clears deselected.
		if (deselected || !isShown)
		{
			return;
		}

		deselected = true;
		SetSelectionState(false);

		foreach (var b in buttons)
		{
			b.gameObject.SetActive(false);
		}
		if (tween!=null)
		{
			Go.removeTween(tween);
			tween = null;
		}
		canvasGroup.interactable = false;
		canvasGroup.blocksRaycasts = false;
		// A forced hide sets isShown false at once. Otherwise isShown stays true until the shrink
		// tween completes.
		if (forced)
		{
			if (tween!=null)
			{
				tween.pause();
				Go.removeTween(tween);
				tween = null;
			}
			circle.transform.localScale = Vector3.zero;

			canvasGroup.alpha = 0f;
			isShown = false;
		} else
		{
			tween = new GoTween(circle.transform, animationTime,
								new GoTweenConfig().scale(Vector3.zero),
								( goTween ) =>
								{
									Go.removeTween( goTween );
									canvasGroup.alpha = 0f;
									isShown = false;
									ControlHelper.SetCursorState(true);
								} );
			Go.addTween( tween );
			tween.play();
		}
	}
}
