// Stand-in for Unity's UnityEngine.EventSystems core (UIBehaviour, EventSystem, event data, handler interfaces, input modules).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    public interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public class BaseEventData
    {
        private readonly EventSystem eventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            this.eventSystem = eventSystem;
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
    }

    public class StandaloneInputModule : BaseInputModule
    {
        public string horizontalAxis = "Horizontal", verticalAxis = "Vertical";
        private Vector2 lastMove;

        // A new push (or a turn) of the move axes moves the selection to the selected Selectable's neighbour (no repeat while held).
        private void Update()
        {
            // Unlike Unity's module, which also handles submit, cancel and pointer input, sends
            // move events to the selected object and repeats a held move after a delay, this
            // Update only moves the selection, straight to the neighbour the Selectable finds.
            Vector2 move = new Vector2(Input.GetAxisRaw(horizontalAxis), Input.GetAxisRaw(verticalAxis));
            bool fresh = move != Vector2.zero && Vector2.Dot(move, lastMove) <= 0f;
            lastMove = move;
            GameObject go = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
            UI.Selectable s = fresh && go != null ? go.GetComponent<UI.Selectable>() : null;
            if (s == null)
                return;
            UI.Selectable next = Mathf.Abs(move.x) > Mathf.Abs(move.y) ? (move.x < 0f ? s.FindSelectableOnLeft() : s.FindSelectableOnRight())
                : (move.y < 0f ? s.FindSelectableOnDown() : s.FindSelectableOnUp());
            if (next != null && next.IsActive())
                next.Select();
        }
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        private GameObject selected;
        private bool selecting;

        static EventSystem()
        {
            Host.OnReset += () => systems.Clear();
        }

        // The first enabled EventSystem is current, as in Unity.
        public static EventSystem current
        {
            get
            {
                systems.RemoveAll(s => s == null);
                return systems.Count > 0 ? systems[0] : null;
            }
            set
            {
                systems.Remove(value);
                if (value != null)
                {
                    systems.Insert(0, value);
                }
            }
        }

        public GameObject currentSelectedGameObject
        {
            get { return selected; }
        }

        public bool alreadySelecting
        {
            get { return selecting; }
        }

        protected virtual void OnEnable()
        {
            if (!systems.Contains(this))
            {
                systems.Add(this);
            }
        }

        protected virtual void OnDisable()
        {
            systems.Remove(this);
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            selecting = true;
            if (selected != this.selected)
            {
                Execute<IDeselectHandler>(this.selected, h => h.OnDeselect(pointer));
                this.selected = selected;
                Execute<ISelectHandler>(selected, h => h.OnSelect(pointer));
            }
            selecting = false;
        }

        // Sends an event to every enabled component of an active object that handles it.
        internal static void Execute<T>(GameObject target, Action<T> handler) where T : class
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in target.GetComponents<Component>())
            {
                T h = c as T;
                Behaviour b = c as Behaviour;
                if (h != null && (b == null || b.enabled))
                {
                    handler(h);
                }
            }
        }
    }
}
