// Stand-in of UnityEngine.EventSystems (UIBehaviour, EventSystem, event data and the pointer/submit handler interfaces the scripts implement); no input module, handlers run only when called.
namespace UnityEngine.EventSystems
{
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
}
