// Stand-in for the Unity engine: UnityEngine.EventSystems (UI base behaviour, pointer events, raycaster base)
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Bare shells: EventSystem here raycasts nothing and dispatches no pointer events.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
