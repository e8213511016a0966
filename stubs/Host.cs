// The engine's stand-in (not Unity): the part of the player loop that a host (the example, the
// tests) drives in Unity's place, frames, lifecycle calls, coroutines, timers and deferred destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float repeat;
        }

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static double time;
        internal static int frameCount;
        internal static bool inFrame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // stand-in: runs that many frames, in Unity's order.
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                inFrame = true;
                frameCount++;
                // Unlike Unity, which measures each frame's time, every frame here lasts exactly
                // fixedDeltaTime times timeScale, and FixedUpdate runs once per frame rather than
                // as many times as fit the elapsed time. With timeScale 0, time stands still and
                // FixedUpdate is skipped.
                Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
                time += Time.deltaTime;
                Time.time = (float)time;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (Runs(mb) && !mb.started)
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
                }
                if (Time.timeScale != 0) Each("FixedUpdate");
                Each("Update");
                RunCoroutines();
                RunTimers();
                Each("LateUpdate");
                Input.EndFrame();
                foreach (KeyValuePair<Object, double> d in destroys.ToArray())
                {
                    if (time + 1e-6 >= d.Value)
                    {
                        destroys.Remove(d);
                        Kill(d.Key);
                    }
                }
                inFrame = false;
                SceneManagement.SceneManager.LoadPending();
            }
        }

        // stand-in: destroys every object at once and clears the engine's state for a new test.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            coroutines.Clear();
            timers.Clear();
            destroys.Clear();
            Resources.prefabs.Clear();
            SceneManagement.SceneManager.pending = null;
            time = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Time.deltaTime = Time.fixedDeltaTime;
            Input.Clear();
            AudioListener.pause = false;
        }

        // stand-in: makes go a prefab asset, out of the scene, as an editor-made prefab is.
        public static void Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        // stand-in: sets a serialized field by name, whatever its access, as a scene file does.
        public static void Set(Object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Members);
                if (f == null) continue;
                f.SetValue(target, value is IConvertible && f.FieldType.IsPrimitive ? Convert.ChangeType(value, f.FieldType) : value);
                return;
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb) all.Add(mb);
                }
            }
            return all;
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (Runs(mb) && mb.started) Call(mb, method);
            }
        }

        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = Array.Find(t.GetMethods(Members), x => x.Name == name);
                }
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        internal static void Wake(GameObject go)
        {
            if (go.prefab || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                    if (mb.enabled) Call(mb, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void FillSerialized(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null) continue;
                    if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                    else if (f.FieldType == typeof(string)) f.SetValue(c, "");
                }
            }
        }

        internal static bool Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            co.resumeAt = co.routine.Current is WaitForSeconds w ? time + w.seconds : time;
            co.frame = frameCount;
            return true;
        }

        static void RunCoroutines()
        {
            // A coroutine stops here only when its owner is destroyed. Unity also stops an
            // object's coroutines when the object is deactivated, but here they go on.
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed) coroutines.Remove(co);
                else if (frameCount > co.frame && time + 1e-6 >= co.resumeAt && !Advance(co)) coroutines.Remove(co);
            }
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (t.owner.destroyed) timers.Remove(t);
                else if (time + 1e-6 >= t.at)
                {
                    Call(t.owner, t.method);
                    t.at += t.repeat;
                }
            }
        }

        /// <summary>
        /// Destroying here marks objects and components and unlinks them, but calls no OnDisable or
        /// OnDestroy, which Unity calls on destroyed behaviours that were awake.
        /// </summary>
        internal static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
                if (!ReferenceEquals(go.transform.parentTransform, null)) go.transform.parentTransform.children.Remove(go.transform);
                objects.Remove(go);
                foreach (Component c in go.components) c.destroyed = true;
            }
            else if (obj is Component c)
            {
                c.go.components.Remove(c);
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (o is Component c && !(c is Transform)) Remap(c, map);
            }
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component k = (Component)c.Copy();
                k.go = go;
                if (k is MonoBehaviour mb) mb.awoken = mb.started = false;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static object Remapped(object value, Dictionary<Object, Object> map)
        {
            return value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    object value = f.GetValue(c);
                    if (value is Array array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Remapped(copy.GetValue(i), map), i);
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && f.FieldType.IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object item in list) copy.Add(Remapped(item, map));
                        f.SetValue(c, copy);
                    }
                    else f.SetValue(c, Remapped(value, map));
                }
            }
        }
    }
}
