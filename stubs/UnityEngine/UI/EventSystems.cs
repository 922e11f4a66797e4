// Stand-in of UnityEngine.EventSystems (UIBehaviour, EventSystem, event data, the pointer/submit handler interfaces the scripts implement and the EventTrigger a scene wires them with); no input module, handlers run only when called.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Pointer and submit handler contracts, a registry whose current event system is the earliest
    /// one still enabled in the world, and an EventTrigger that passes pointer enter and exit to
    /// the callbacks of matching entries.
    /// </summary>
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        // The first enabled event system that is still alive.
        static readonly System.Collections.Generic.List<EventSystem> s_EventSystems = new System.Collections.Generic.List<EventSystem>();
        public static EventSystem current
        {
            get
            {
                s_EventSystems.RemoveAll(e => e == null || !e.isActiveAndEnabled || !World.objects.Contains(e.gameObject));
                return s_EventSystems.Count > 0 ? s_EventSystems[0] : null;
            }
        }

        protected virtual void OnEnable() { if (!s_EventSystems.Contains(this)) s_EventSystems.Add(this); }
        protected virtual void OnDisable() => s_EventSystems.Remove(this);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button { get; set; } = InputButton.Left;
    }

    public abstract class BaseRaycaster : UIBehaviour { }

    /// <summary>
    /// Unity's EventTriggerType has many more pointer, drag and selection values. Only these two
    /// exist here, so an EventTrigger reacts to nothing else.
    /// </summary>
    public enum EventTriggerType { PointerEnter = 0, PointerExit = 1 }

    // The scene's per-object pointer events: each entry's callback runs when the pointer event of its type reaches the object.
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerEnter;
            public TriggerEvent callback = new TriggerEvent();
        }

        public System.Collections.Generic.List<Entry> triggers { get; set; } = new System.Collections.Generic.List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (var entry in triggers.ToArray())
                if (entry.eventID == id) entry.callback.Invoke(eventData);
        }

        public virtual void OnPointerEnter(PointerEventData eventData) => Execute(EventTriggerType.PointerEnter, eventData);
        public virtual void OnPointerExit(PointerEventData eventData) => Execute(EventTriggerType.PointerExit, eventData);
    }
}
