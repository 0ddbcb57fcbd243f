// Stand-in for the Unity engine (UI): UnityEngine.EventSystems — the pointer event data that the
// handler interfaces receive. Nothing raycasts here: host/ (or a test) fills one in and calls the
// handlers of the object it taps or drags.
namespace UnityEngine.EventSystems
{
    public abstract class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0
        }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public int clickCount { get; set; }
        public InputButton button { get; set; }
        // Unity takes this from the raycast that hit the pressed object; null means a screen-space
        // overlay canvas.
        public Camera pressEventCamera { get; set; }
    }
}
