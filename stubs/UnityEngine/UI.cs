// Stand-in for the Unity engine (not the engine): the on-screen controls' image and pointer events.
namespace UnityEngine {
	// A UI element's rectangle on the screen: its centre and size in pixels.
	public class RectTransform {
		public Vector3 position;
		public Vector2 sizeDelta;
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public RectTransform rectTransform = new RectTransform();
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}
}
