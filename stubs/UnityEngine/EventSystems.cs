// Part of the Unity engine stand-in: the event system types scripts implement or receive (no input raycasting).
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    // Nothing is selected here, so no select or deselect events are sent.
    public interface ISelectHandler : IEventSystemHandler { }
    public interface IDeselectHandler : IEventSystemHandler { }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left }
        public PointerEventData(EventSystem eventSystem) { }
        public InputButton button { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        protected override void OnEnable() { if (current == null) current = this; }
        protected override void OnDisable() { if (current == this) current = null; }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, e) => h.OnPointerClick((PointerEventData)e);
        /// <summary>Sends the event to every active handler of type T on the target; false when there is none.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool any = false;
            foreach (T h in target.GetComponents<T>())
            {
                if (h is Behaviour b && !b.isActiveAndEnabled) continue;
                any = true;
                try { functor(h, eventData); } catch (System.Exception ex) { Debug.LogException(ex); }
            }
            return any;
        }
    }
}
