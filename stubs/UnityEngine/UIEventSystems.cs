// Stand-in for Unity's UnityEngine.EventSystems (engine is not available here): pointer event data and the handler interfaces the host's input calls.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public abstract class AbstractEventData { }

    public class BaseEventData : AbstractEventData
    {
        internal BaseEventData() { }
    }

    public class PointerEventData : BaseEventData
    {
        internal PointerEventData(Vector2 pos) { position = pos; }
        public Vector2 position { get; set; }
        // Overlay canvases (the only kind here) are pressed without a camera.
        public Camera pressEventCamera { get; internal set; }
    }

    public abstract class UIBehaviour : MonoBehaviour { }

    // The screen's one event system: a press selects the nearest Selectable (as Selectable.OnPointerDown does), or clears the selection.
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject { get; internal set; }
    }
}

namespace UnityEngine.EventSystems
{
    // Unity's EventTrigger in the form the layout wires it: pointer down and pointer up each fire their event.
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Events.UnityEvent PointerDown = new Events.UnityEvent(), PointerUp = new Events.UnityEvent();
        public virtual void OnPointerDown(PointerEventData eventData) => PointerDown.Invoke();
        public virtual void OnPointerUp(PointerEventData eventData) => PointerUp.Invoke();
    }
}
