// Stands in for the Unity engine's UI, audio mixer and event-system types that the scripts use:
// they hold what the scripts set, and nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine.UI {

    public class Text : Component {

        public string text = "";
    }

    public class Image : Component {

        public Color color = Color.white;
    }
}

namespace UnityEngine.Audio {

    /// <summary>
    /// Exposed parameters by name, in decibels for a volume.
    /// </summary>
    public class AudioMixer : Object {

        Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) {
            return values.TryGetValue(name, out value);
        }
    }
}

namespace UnityEngine.EventSystems {

    public interface IEventSystemHandler {
    }

    public interface IBeginDragHandler : IEventSystemHandler {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler : IEventSystemHandler {
        void OnDrop(PointerEventData eventData);
    }

    public class PointerEventData {

        /// <summary>
        /// Screen position of the pointer.
        /// </summary>
        public Vector2 position;
        /// <summary>
        /// The object being dragged.
        /// </summary>
        public GameObject pointerDrag;
    }
}
