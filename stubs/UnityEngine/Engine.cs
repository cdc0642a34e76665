// Stand-in for the Unity engine: the world, its frames and coroutines, copying and destroying
// objects, time, randomness and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The one world: its root objects, every live component in the order it was added, and the
    /// running coroutines. RunFrame is the entry that the example and the tests call.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        static double time;

        /// <summary>
        /// Advances the game by one frame: Start for scripts that have not started, Update, Start for
        /// scripts made active during Update, coroutines, end-of-frame coroutines, then destruction.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            RunStarts();
            foreach (var script in Scripts())
                if (script.started && Runs(script))
                    Call(script, "Update");
            RunStarts();
            Resume(false);
            Resume(true);
            foreach (var obj in destroyQueue.ToList())
                DestroyNow(obj);
            destroyQueue.Clear();
        }

        static List<MonoBehaviour> Scripts() => components.OfType<MonoBehaviour>().ToList();

        static bool Runs(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;

        static void RunStarts()
        {
            List<MonoBehaviour> pending;
            while ((pending = Scripts().Where(s => !s.started && Runs(s)).ToList()).Count > 0)
                foreach (var script in pending)
                    if (!script.started && Runs(script))
                    {
                        script.started = true;
                        Call(script, "Start");
                    }
        }

        /// <summary>Calls a parameterless method of the script by name; a returned IEnumerator runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour script, string name)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = script.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                if (method.Invoke(script, null) is IEnumerator routine)
                    script.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        /// <summary>An exception thrown by a script is written out and the frame goes on.</summary>
        static void Log(Exception e) => Debug.Log("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

        internal static void Register(Component component)
        {
            components.Add(component);
            if (component is MonoBehaviour script && script.gameObject.activeInHierarchy)
                Awake(script);
        }

        static void Awake(MonoBehaviour script)
        {
            script.awoken = true;
            Call(script, "Awake");
        }

        static IEnumerable<Component> Tree(GameObject obj) => obj.components.Concat(obj.transform.children.SelectMany(child => Tree(child.gameObject))).ToList();

        internal static void ActiveChanged(GameObject obj, bool active)
        {
            foreach (var script in Tree(obj).OfType<MonoBehaviour>())
                if (!active)
                    StopCoroutines(script);
                else if (!script.awoken && script.gameObject.activeInHierarchy)
                    Awake(script);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            bool more = false;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Log(e);
            }
            coroutine.frame = frame;
            coroutine.wait = more ? coroutine.routine.Current : null;
            if (coroutine.wait is WaitForSeconds seconds)
                coroutine.until = time + seconds.seconds - 1e-4;
            if (!more || coroutine.done)
            {
                coroutine.done = true;
                coroutines.Remove(coroutine);
            }
        }

        /// <summary>
        /// null resumes in the next frame, WaitForSeconds once that much game time has passed, a
        /// Coroutine once it has ended, WaitForEndOfFrame at the end of the frame.
        /// </summary>
        static void Resume(bool endOfFrame)
        {
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.done || (coroutine.wait is WaitForEndOfFrame) != endOfFrame)
                    continue;
                if (endOfFrame || (coroutine.frame < frame && (coroutine.wait is WaitForSeconds ? time >= coroutine.until : !(coroutine.wait is Coroutine child) || child.done)))
                    Step(coroutine);
            }
        }

        static void StopCoroutines(Component owner)
        {
            foreach (var coroutine in coroutines)
                coroutine.done |= coroutine.owner == owner;
            coroutines.RemoveAll(coroutine => coroutine.done);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.transform.Siblings.Remove(gameObject.transform);
                foreach (var component in gameObject.components.ToList())
                    DestroyNow(component);
                foreach (var child in gameObject.transform.children.ToList())
                    DestroyNow(child.gameObject);
            }
            else if (obj is Component component)
            {
                components.Remove(component);
                component.gameObject.components.Remove(component);
                StopCoroutines(component);
            }
        }

        /// <summary>
        /// Copies a whole tree: the root's name gets "(Clone)"; active states, transforms, components
        /// and the public and [SerializeField] fields of scripts are copied, references into the tree
        /// point to the copies, lists and arrays are new, materials are the copy's own. Other script
        /// fields keep the values of a new script. Awake runs once the whole copy is made.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject copy = CopyTree(original, null, map, pairs);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            foreach (var (source, target) in pairs)
                foreach (var field in CopiedFields(source.GetType()))
                    field.SetValue(target, CopyValue(field.GetValue(source), map));
            foreach (var (_, target) in pairs)
                Register(target);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(original.name, parent) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components)
            {
                var target = (Component)Activator.CreateInstance(component.GetType(), true);
                target.gameObject = copy;
                copy.components.Add(target);
                map[component] = target;
                pairs.Add((component, target));
            }
            foreach (var child in original.transform.children)
                CopyTree(child.gameObject, copy.transform, map, pairs);
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Material material)
                return new Material { color = material.color };
            if (value is Object obj)
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            if (value is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    result.SetValue(CopyValue(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                    result.Add(CopyValue(item, map));
                return result;
            }
            return value;
        }

        /// <summary>
        /// The fields a copy takes: an engine component's own, and of a script its enabled state and
        /// its public and [SerializeField] fields, the ones the engine's serializer keeps.
        /// </summary>
        internal static IEnumerable<FieldInfo> CopiedFields(Type type)
        {
            bool script = typeof(MonoBehaviour).IsAssignableFrom(type);
            for (Type owner = type; owner != typeof(Component); owner = owner.BaseType)
                foreach (var field in owner.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (owner != typeof(MonoBehaviour) && !field.IsNotSerialized && (!script || owner == typeof(Behaviour) || field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        yield return field;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>max is excluded; when max is not above min, min is returned.</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

        public static float Range(float min, float max) => min + (max - min) * (float)random.NextDouble();
    }

    public static class Mathf
    {
        /// <summary>t is clamped to 0..1.</summary>
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }
}
