// Stand-in for UnityEngine.EventSystems (not Unity itself): the pointer handlers the player's hold and release reach.
namespace UnityEngine.EventSystems;

public class PointerEventData {
}

public interface IEventSystemHandler {
}

public interface IPointerDownHandler : IEventSystemHandler {
    void OnPointerDown(PointerEventData eventData);
}

public interface IPointerUpHandler : IEventSystemHandler {
    void OnPointerUp(PointerEventData eventData);
}

public interface IPointerExitHandler : IEventSystemHandler {
    void OnPointerExit(PointerEventData eventData);
}
