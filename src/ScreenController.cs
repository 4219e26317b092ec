/*
 * Adds gamepad navigation to a UI screen through an explicit map, where each entry names a
 * selectable and its up, down, left and right neighbours. Each frame Update reads the stick and
 * moves along the map when an axis crosses minAxisValue, and it submits backBtn on Cancel. Select
 * accepts only selectables that are in the map and active, and plays selectSound at the game's
 * effects volume.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScreenController : MonoBehaviour {

    

    public SelectableMapItem[] map;

    public Selectable defaultItem;

    public AudioClip selectSound;

    public Button backBtn;

    public float minAxisValue = 0.7f;

    public bool navigateHorizontal;

    public bool navigateVertical = true;

    List<Selectable> items = new List<Selectable>();

    /// <summary>
    /// Holds last frame's axis values. A move needs the axis to go from below minAxisValue to at or
    /// above it, so holding the stick moves only once.
    /// </summary>
    float lastHorizontal;
    float lastVertical;

    internal Selectable currentItem;

    AC.CursorDisplay oldCursorState;

    /// <summary>
    /// After a move, the next frame takes the final else branch, which only clears this flag, so
    /// navigation pauses for one frame.
    /// </summary>
    bool navigated;

    [System.Serializable]
    public class SelectableMapItem {
        public string name;
        public Selectable element;

        [Space(10)]
        public Selectable upNext;
        public Selectable downNext;
        public Selectable rightNext;
        public Selectable leftNext;
        
    }

    void Start() {
        Initialize();
        
        // Goes through Select, so defaultItem takes effect here only if it is in the map and
        // active.
        currentItem = defaultItem;

        Select(currentItem);
    }

    void Update() {

        DoGamepadInput();

        if (backBtn && Input.GetButtonDown("Cancel")) {
            
            // Cancel submits backBtn as if it had been activated.
            BaseEventData eventData = new BaseEventData(FindObjectOfType<EventSystem>());

            backBtn.OnSubmit(eventData);
        }

        
    }

    /// <summary>
    /// Runs before Start on the first enable. It re-selects the remembered item, or defaultItem,
    /// without Select's map check or sound.
    /// </summary>
    void OnEnable() {
        if (currentItem) {
            currentItem.Select();

            currentItem.OnSelect(new BaseEventData(EventSystem.current));

        }
        else if (defaultItem) {
            currentItem = defaultItem;

            currentItem.Select();

            currentItem.OnSelect(new BaseEventData(EventSystem.current));
        }
        
    }

    void Initialize() {
        foreach (var item in map) {
            items.Add(item.element);
        }
    }

    /// <summary>
    /// Linear search that returns the first entry whose element matches, or null if none does.
    /// </summary>
    SelectableMapItem MapForSelectable(Selectable current) {
        foreach (var item in map) {
            if (item.element == current) {
                return item;
            }
        }
        return null;
    }

    void DoGamepadInput() {
        if (ControlHelper.HaveJoystick()) {
            var vert = Input.GetAxis("Vertical");
            var hor = Input.GetAxis("Horizontal");

            

            var mapElem = MapForSelectable(currentItem);

            // This branch runs whenever navigateHorizontal is on and no move has just happened, so
            // vertical input is read only when horizontal navigation is off.
            if (navigateHorizontal && !navigated) {

                // With minAxisValue 0.7, going from 0.3 to 0.8 moves right, but going from 0.8 to
                // 0.9 does nothing.
                if (Mathf.Abs(lastHorizontal) < minAxisValue && Mathf.Abs(hor) >= minAxisValue) {
                    if (hor < 0 && mapElem.leftNext) {
                        Select(mapElem.leftNext);
                        navigated = true;
                    }
                    if (hor > 0 && mapElem.rightNext) {
                        Select(mapElem.rightNext);
                        navigated = true;
                    }

                }

            }
            else if (navigateVertical && !navigated) {

                if (Mathf.Abs(lastVertical) < minAxisValue && Mathf.Abs(vert) >= minAxisValue) {
                    if (vert < 0 && mapElem.downNext) {
                        Select(mapElem.downNext);
                        navigated = true;
                    }
                    if (vert > 0 && mapElem.upNext) {
                        Select(mapElem.upNext);
                        navigated = true;
                    }
                }

            }
            else {
                navigated = false;
            }

            lastHorizontal = hor;
            lastVertical = vert;

            
        }
    }

    public void Select(Selectable selectable) {
        if (!selectable)
            return;

        // Ignores items that are outside the map or inactive in the hierarchy, so currentItem
        // stays on a mapped element.
        if (MapForSelectable(selectable) != null && selectable.gameObject.activeInHierarchy) {
            currentItem = selectable;

            currentItem.Select();

            if (selectSound && GameSettings.current) {

                // Plays the sound at the world origin.
                AudioSource.PlayClipAtPoint(selectSound, Vector3.zero, GameSettings.current.sfxVolume);

            }
        }
    }

    
}
