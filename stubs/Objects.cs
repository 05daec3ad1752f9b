/*
 * Stand-in for the game engine's scene objects (the engine itself cannot be had here): objects,
 * components, the transform hierarchy and the messages sent to scripts. As in the engine, scripts
 * wake only once their object is active, so a host can set their fields on an inactive object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661 // Equality stays by reference; only "== null" changes.

namespace UnityEngine
{
    public class SerializeField : System.Attribute
    {
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // Destroys at once; null is ignored.
        public static void Destroy(Object obj)
        {
            // Unity waits until after the current Update loop to destroy the object; this stub
            // destroys it during the call.
            if (obj != null)
            {
                obj.DestroyNow();
            }
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            // Searches components on inactive objects too, unlike Unity, which does not return
            // objects that are inactive.
            return GameObject.all.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        // A destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy)
            {
                behaviour.Wake();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            // Ignores whether objects are active, while Unity's GetComponentInChildren only
            // returns a component found on an active object.
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                found = found ?? child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        // A real change wakes or disables the scripts down the hierarchy.
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy)
            {
                Switched(value);
            }
        }

        private void Switched(bool on)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (on)
                {
                    behaviour.Wake();
                }
                else
                {
                    // Sent to every script, even one whose enabled is false, while Unity sends
                    // OnDisable only to enabled scripts.
                    behaviour.Send("OnDisable");
                }
            }
            foreach (Transform child in transform)
            {
                if (child.gameObject.active)
                {
                    child.gameObject.Switched(on);
                }
            }
        }

        internal override void DestroyNow()
        {
            foreach (Component component in components.ToList())
            {
                component.DestroyNow();
            }
            foreach (Transform child in transform)
            {
                child.gameObject.DestroyNow();
            }
            transform.parent = null;
            all.Remove(this);
            base.DestroyNow();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal override void DestroyNow()
        {
            gameObject.components.Remove(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: changing it sends neither OnEnable nor OnDisable, unlike
        /// Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private bool awake;
        internal bool started;

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            if (enabled && gameObject.activeInHierarchy)
            {
                Send("OnEnable");
            }
        }

        // Calls the script's own method of that name, if it has one.
        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
            if (method != null && !destroyed)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        internal override void DestroyNow()
        {
            Send("OnDestroy");
            base.DestroyNow();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                {
                    _parent.children.Remove(this);
                }
                // Keeps localPosition, so the world position moves with the new parent, while
                // Unity keeps the world position, rotation and scale when parent is set.
                _parent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? inParent : parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parent == null ? point : parent.InverseTransformPoint(point);
            Vector3 turned = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(turned.x / localScale.x, turned.y / localScale.y, turned.z / localScale.z);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
