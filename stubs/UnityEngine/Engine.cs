// Stand-in for Unity's player loop. Each Step is one frame: Start before a behaviour's first
// Update, FixedUpdate, the 2D physics step, Update, coroutines, LateUpdate, then the coroutines
// that wait for the end of the frame. Awake and OnEnable come on activation, OnDisable and
// OnDestroy on deactivation and Destroy. Engine is host-only: the example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;

        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            SceneManagement.SceneManager.CompleteLoad();
            foreach (var b in behaviours.ToArray())
            {
                if (b.onEnabled && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate and the 2D physics step run exactly once per Step with the frame's delta
            // time; Unity runs them on a fixed timestep, zero or several times a frame.
            Each("FixedUpdate");
            Physics2D.Simulate(Time.deltaTime);
            Each("Update");
            Resume(false);
            Each("LateUpdate");
            Resume(true);
        }

        /// <summary>Runs frames of 1/60 s for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60f); i++) Step();
        }

        /// <summary>Host-only: the objects of the active scene, inactive ones too, in the order made.</summary>
        public static GameObject[] sceneObjects => objects.Where(o => o.inScene).ToArray();

        static void Each(string message)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.onEnabled && b.started) Send(b, message);
            }
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            var key = (b.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                for (var type = b.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                _messages[key] = method;
            }
            try
            {
                method?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static IEnumerable<T> Live<T>() =>
            objects.Where(o => o.inScene && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>())
                .Where(c => !(c is Behaviour b) || b.enabled).ToArray();

        /// <summary>Brings the behaviours of an object and its children in line with their state.</summary>
        internal static void Sync(GameObject go)
        {
            if (building || go.destroyed) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (go.inScene && go.activeInHierarchy && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                bool on = go.inScene && go.activeInHierarchy && b.enabled && !b.destroyed;
                if (on && !b.onEnabled)
                {
                    b.onEnabled = true;
                    Send(b, "OnEnable");
                }
                else if (!on && b.onEnabled)
                {
                    b.onEnabled = false;
                    Send(b, "OnDisable");
                }
            }
            if (!go.activeInHierarchy) Stop(go);
            foreach (var child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        internal static void SyncAll()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToArray()) Sync(go);
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.onEnabled)
                {
                    b.onEnabled = false;
                    Send(b, "OnDisable");
                }
                if (b.awoken) Send(b, "OnDestroy");
            }
            Stop(go);
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
            behaviours.RemoveAll(b => b.gameObject == go);
        }

        internal static void Unload()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.asset).ToArray()) Destroy(go);
        }

        internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = CopyHierarchy(source, map);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                    {
                        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            // Only arrays are copied and remapped; a List or other object held in
                            // a public or [SerializeField] field is shared with the original,
                            // whereas Unity's serialization gives the clone its own copy.
                            if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                                field.SetValue(pair.Value, Remap(field.GetValue(from), map));
                        }
                    }
                }
            }
            return clone;
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag, active = source.active };
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.rotation = source.transform.rotation;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children) CopyHierarchy(child.gameObject, map).transform.SetParent(clone.transform);
            return clone;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : value;
            if (!(value is Array array)) return value;
            var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
            for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
            return copy;
        }

        /// <summary>
        /// Starts the routine even on an inactive object; Unity logs an error and does not start
        /// it.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            _coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        static void Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogException(e);
                return;
            }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in _coroutines.ToArray())
            {
                if (c.done) continue;
                // Yielding a Coroutine or an AsyncOperation waits only one frame here; Unity waits
                // until that coroutine ends or the operation is done.
                bool ready = c.wait is WaitForEndOfFrame ? endOfFrame : !endOfFrame && c.frame < Time.frameCount && (c.wait switch
                {
                    WaitForSeconds _ => Time.time >= c.resumeAt,
                    WaitUntil until => until.predicate(),
                    _ => true
                });
                if (ready) Advance(c);
            }
            _coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Unity stops the coroutines of an object that is deactivated or destroyed.</summary>
        static void Stop(GameObject go)
        {
            foreach (var c in _coroutines.Where(c => c.owner.gameObject == go)) c.done = true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
