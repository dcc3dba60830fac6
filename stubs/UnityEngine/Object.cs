// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. A destroyed object compares equal to null, as in Unity. Prefabs are
// assets outside the scene; Instantiate clones them, hierarchy and references inside it remapped.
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

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original) => Clone(original, null, Quaternion.identity);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = Engine.Copy(source, map);
            clone.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation;
            }
            Engine.Sync(clone);
            return map[original];
        }

        /// <summary>
        /// Destroys at once, running OnDisable and OnDestroy inside this call; Unity defers
        /// destruction until after the current frame's Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // A component, as opposed to a GameObject, is only flagged: it stays in the component
            // list, so GetComponent still returns it, and its OnDisable and OnDestroy are not
            // sent, unlike in Unity.
            if (obj is GameObject go) Engine.Destroy(go);
            else if (obj != null) obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => Engine.Live<Component>().FirstOrDefault(type.IsInstanceOfType);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        internal bool active = true;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        /// <summary>Host-only: a prefab, an asset that nothing runs on until Instantiate clones it.</summary>
        public static GameObject CreatePrefab(string name) => new GameObject(name) { asset = true };

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && !transform.root.gameObject.asset;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            Engine.Sync(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.inScene && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Engine.Sync(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => StartCoroutine(InvokeLater(methodName, time));

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Transform parent
        {
            get => _parent;
            set
            {
                SetParent(value);
                Engine.Sync(gameObject);
            }
        }

        /// <summary>Reparents and keeps the world position, as Unity does.</summary>
        internal void SetParent(Transform value)
        {
            var worldPosition = position;
            _parent?.children.Remove(this);
            _parent = value;
            value?.children.Add(this);
            position = worldPosition;
        }

        public Vector3 position
        {
            // Adds positions only, ignoring the parent's rotation and scale, which Unity applies
            // to the local position.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
