// Stand-in for the Unity engine: objects, components, scripts and transforms, with only the members
// that the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal bool destroyed;

        /// <summary>Copies a whole object tree; see Engine.Clone.</summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        /// <summary>The components of this type on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.components.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";

        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, null)
        {
        }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            transform.Attach(parent);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Scripts that become active get their Awake; scripts that become inactive lose their coroutines.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Engine.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Public and [SerializeField] list and array fields of a new script start empty, as the engine's serializer leaves them.</summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (component is MonoBehaviour)
                foreach (var field in Engine.CopiedFields(type))
                    if (field.GetValue(component) == null && (field.FieldType.IsArray || typeof(IList).IsAssignableFrom(field.FieldType)))
                        field.SetValue(component, field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : Activator.CreateInstance(field.FieldType));
            components.Add(component);
            Engine.Register(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>Looks a component up by the name of its type.</summary>
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>The object itself, then its active children depth-first in child order.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null && child.gameObject.activeSelf)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>The object itself, then its parents.</summary>
        public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name) => Engine.roots.Select(root => Find(root, name)).FirstOrDefault(found => found != null);

        static GameObject Find(Transform transform, string name)
        {
            if (!transform.gameObject.activeSelf)
                return null;
            if (transform.gameObject.name == name)
                return transform.gameObject;
            return transform.children.Select(child => Find(child, name)).FirstOrDefault(found => found != null);
        }

        /// <summary>Calls the parameterless method of that name, private ones too, on each script of the object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine to its first yield at once; the engine resumes it in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Position, rotation and scale relative to the parent; a world pose is the parents' poses
    /// composed. Enumerating a transform gives its direct children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal List<Transform> Siblings => parentTransform == null ? Engine.roots : parentTransform.children;

        internal void Attach(Transform parent)
        {
            Siblings.Remove(this);
            parentTransform = parent;
            Siblings.Add(this);
        }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Attach(value);
                rotation = worldRotation;
                position = worldPosition;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set { localPosition = parentTransform == null ? value : Vector3.Scale(Inverse(parentTransform.lossyScale), Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position)); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        static Vector3 Inverse(Vector3 scale) => new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z);

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        /// <summary>A direct child by name, inactive ones too.</summary>
        public Transform Find(string name) => children.FirstOrDefault(child => child.gameObject.name == name);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
