// Stand-in for UnityEngine.EventSystems (not Unity itself): the pointer handlers the player's hold and release reach.
namespace UnityEngine.EventSystems;

public class PointerEventData {
}

public interface IPointerDownHandler {
    void OnPointerDown(PointerEventData eventData);
}

public interface IPointerUpHandler {
    void OnPointerUp(PointerEventData eventData);
}

public interface IPointerExitHandler {
    void OnPointerExit(PointerEventData eventData);
}
