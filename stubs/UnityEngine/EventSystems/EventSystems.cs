// Stand-in for UnityEngine.EventSystems (Unity's pointer event types); no input module here, no pointer events come.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>
        /// Always zero here, with no setters; Unity fills them from the pointer.
        /// </summary>
        public int pointerId { get; }
        public Vector2 position { get; }
        public Vector2 delta { get; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventTrigger : MonoBehaviour { }
}
