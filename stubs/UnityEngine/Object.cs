// Stands in for the Unity engine: its objects, components and transforms, as far as the game's
// scripts and the start use them. Nothing is drawn; the hierarchy, active state and lookups are real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    /// <summary>
    /// Base of what the engine owns. A destroyed object compares equal to null with == and !=.
    /// </summary>
    public class Object {

        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b) {
            bool aGone = (object)a == null || a.destroyed;
            bool bGone = (object)b == null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return this == other as Object;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// At once: a GameObject goes with its components and children.
        /// </summary>
        public static void Destroy(Object obj) {
            GameObject go = obj as GameObject;
            if (go != null) {
                go.transform.SetParent(null);
                go.Remove();
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// A copy of the prefab, its components' values and its children, awake if active.
        /// </summary>
        public static GameObject Instantiate(GameObject original) {
            GameObject copy = original.Copy(null);
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>
        /// The root object survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object {

        internal List<Component> components = new List<Component>();
        internal bool kept;

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// With typeof(RectTransform) among the components it is a UI object: that is its transform.
        /// </summary>
        public GameObject(string name, params Type[] components) {
            this.name = name;
            activeSelf = true;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) {
                AddComponent(type);
            }
        }

        public Component AddComponent(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            Engine.Wake(this);
            return component;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value) {
            activeSelf = value;
            Engine.Wake(this);
        }

        /// <summary>
        /// Calls the named method on each script of this object, as an animation event does.
        /// </summary>
        public void SendMessage(string methodName) {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) {
                Engine.Call(script, methodName);
            }
        }

        void Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
        }

        internal void Remove() {
            foreach (Transform child in transform.children.ToArray()) {
                child.gameObject.Remove();
            }
            foreach (Component component in components) {
                component.destroyed = true;
            }
            destroyed = true;
            Engine.objects.Remove(this);
        }

        internal GameObject Copy(Transform parent) {
            GameObject copy = new GameObject(name + "(Clone)");
            copy.activeSelf = activeSelf;
            copy.components.Clear();
            foreach (Component component in components) {
                copy.Attach(component.Clone());
            }
            copy.transform = (Transform)copy.components[0];
            copy.transform.children = new List<Transform>();
            copy.transform.SetParent(parent);
            foreach (Transform child in transform.children) {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object {

        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// On this object first, then up its parents.
        /// </summary>
        public T GetComponentInParent<T>() {
            for (Transform t = transform; t != null; t = t.parent) {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) {
                    return found;
                }
            }
            return default(T);
        }

        internal Component Clone() {
            Component copy = (Component)MemberwiseClone();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component {
    }

    public class Transform : Component {

        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform parent) {
            SetParent(parent, true);
        }

        /// <summary>
        /// Nothing here has a world position, so worldPositionStays changes nothing.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays) {
            if ((object)this.parent != null) {
                this.parent.children.Remove(this);
            }
            this.parent = parent;
            if (parent != null) {
                parent.children.Add(this);
            }
        }

        public int GetSiblingIndex() {
            return parent == null ? 0 : parent.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index) {
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }
    }

    public class RectTransform : Transform {

        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 anchoredPosition;
    }
}
