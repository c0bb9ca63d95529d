// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours, with
// the runtime rules that the game relies on (see STANDIN.md). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>A destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Carried out at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj != null) Engine.destroyQueue.Add(obj);
        }

        /// <summary>Carried out at once.</summary>
        public static void DestroyImmediate(Object obj)
        {
            if ((object)obj != null) Engine.DestroyNow(obj);
        }

        public static Object Instantiate(Object original, Transform parent) => Engine.Instantiate((GameObject)original, parent);

        public static void DontDestroyOnLoad(Object target) => Engine.kept.Add(((GameObject)target).transform.root.gameObject);

        /// <summary>The first active component of that type in the scene.</summary>
        public static Object FindObjectOfType(Type type) => Engine.ActiveComponents().FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A new object is active, at the scene's root, with a RectTransform.</summary>
        public GameObject()
        {
            name = "GameObject";
            transform = new RectTransform();
            Attach(transform);
            Engine.roots.Add(this);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>Hides or shows the object and its children; a shown object's behaviours wake if they have not yet.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake(GetComponentsInChildren<MonoBehaviour>());
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            if (component is MonoBehaviour behaviour) Engine.Added(new[] { behaviour });
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>This object's components and its active children's, depth first.</summary>
        public T[] GetComponentsInChildren<T>() => Engine.Tree(this, true).SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>An active object by name or by a path of names ("a/b/c"; "/a/..." starts at a root).</summary>
        public static GameObject Find(string name)
        {
            var path = name.TrimStart('/').Split('/');
            return Engine.ActiveObjects().FirstOrDefault(o =>
            {
                var t = o.transform;
                for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.name != path[i]) return false;
                return !name.StartsWith("/") || t == null;
            });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        /// <summary>Reaching a destroyed component's transform throws MissingReferenceException, as in Unity.</summary>
        public Transform transform => destroyed
            ? throw new MissingReferenceException("a destroyed " + GetType().Name + " was asked for its transform")
            : gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    /// <summary>Thrown on reaching a destroyed component's transform.</summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    /// <summary>
    /// World position = parent's world position + localPosition: parents' scale and rotation are not
    /// applied, and Rotate only keeps the rotation.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => (parent == null ? Vector3.zero : parent.position) + localPosition;
            set => localPosition = value - (parent == null ? Vector3.zero : parent.position);
        }

        /// <summary>The host's side sets it too; the local position is kept.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                else Engine.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else Engine.roots.Add(gameObject);
            }
        }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>A child by a path of names, inactive ones too; null when there is none.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }

        public void Rotate(Vector3 eulers) { eulerAngles += eulers; }
    }

    /// <summary>Its rect is sizeDelta (set by the host) centred on the position.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>Disabling calls OnDisable, enabling OnEnable, on an awake behaviour.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b && b.awake) Engine.Send(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the coroutine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Engine.Step(this, coroutine);
            return coroutine;
        }

        /// <summary>Takes the enumerator the coroutine was started with.</summary>
        public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => c.routine == routine); }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Assets the host registered by path; sprites and sounds no one registered are blank placeholders named by their path.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out var asset) ? asset : null;

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var asset)) return asset as T;
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = path } as T;
            if (typeof(T) == typeof(AudioClip)) return new AudioClip { name = path } as T;
            return null;
        }
    }
}
