// Engine stand-in (not Unity): the host's side of the engine. It holds the scene, wakes, starts
// and updates the scripts, builds and clones prefabs, carries out destroys at the end of a frame
// (a started script hears OnDestroy), and hands pointer events and keys to the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<GameObject> held;

        /// <summary>
        /// Empties the scene, the registered prefabs, the devices' input and the loaded PlayerPrefs.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                MarkDestroyed(go);
            }
            objects.Clear();
            doomed.Clear();
            held = null;
            Resources.Clear();
            Input.Clear();
            Microphone.Clear();
            PlayerPrefs.Reload();
            AudioListener.pause = false;
            Time.deltaTime = 0;
        }

        /// <summary>
        /// Builds a prefab and registers it for a Resources path. Nothing in it wakes; only its copies live.
        /// </summary>
        public static GameObject Prefab(string path, Action<GameObject> build)
        {
            List<GameObject> outer = held;
            held = new List<GameObject>();
            try
            {
                GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                build(root);
                Resources.Register(path, root);
                return root;
            }
            finally
            {
                held = outer;
            }
        }

        /// <summary>
        /// Builds scene objects as a loaded scene holds them, then wakes them, so Awake and OnEnable see
        /// every field set.
        /// </summary>
        public static void Scene(Action build)
        {
            List<GameObject> outer = held;
            List<GameObject> built = held = new List<GameObject>();
            try
            {
                build();
            }
            finally
            {
                held = outer;
            }
            Wake(built);
        }

        /// <summary>
        /// One frame: Starts that are due, then Updates, then the frame's destroys.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> waiting;
            while ((waiting = Scripts(b => !b.started)).Count > 0)
            {
                foreach (MonoBehaviour b in waiting)
                {
                    if (!b.started && Running(b))
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                }
            }
            foreach (MonoBehaviour b in Scripts(b => b.started))
            {
                if (Running(b))
                {
                    Call(b, "Update");
                }
            }
            foreach (Object obj in doomed.ToArray())
            {
                DestroyNow(obj);
            }
            doomed.Clear();
            Input.EndFrame();
        }

        public static void Run(float seconds, float deltaTime)
        {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--)
            {
                Step(deltaTime);
            }
        }

        /// <summary>
        /// Hands a pointer event to an object: its EventTriggers' entries of that type and its drag handlers.
        /// </summary>
        public static void Pointer(GameObject target, EventTriggerType type, Vector2 position, Vector2 delta)
        {
            Input.mousePosition = position;
            PointerEventData data = new PointerEventData { position = position, delta = delta };
            foreach (Component c in target.components.ToArray())
            {
                if (c.destroyed)
                {
                    continue;
                }
                if (c is EventTrigger trigger)
                {
                    foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
                    {
                        if (entry.eventID == type)
                        {
                            entry.callback.Invoke(data);
                        }
                    }
                }
                if (type == EventTriggerType.BeginDrag && c is IBeginDragHandler begin)
                {
                    begin.OnBeginDrag(data);
                }
                if (type == EventTriggerType.Drag && c is IDragHandler drag)
                {
                    drag.OnDrag(data);
                }
                if (type == EventTriggerType.EndDrag && c is IEndDragHandler end)
                {
                    end.OnEndDrag(data);
                }
            }
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key, true);
        }

        public static void ReleaseKey(KeyCode key)
        {
            Input.Press(key, false);
        }

        internal static void Created(GameObject go)
        {
            if (held != null)
            {
                go.asset = true;
                held.Add(go);
            }
            else
            {
                objects.Add(go);
            }
        }

        internal static GameObject[] Live()
        {
            return objects.ToArray();
        }

        internal static GameObject Find(Predicate<GameObject> match)
        {
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy && match(go))
                {
                    return go;
                }
            }
            return null;
        }

        static void Wake(List<GameObject> built)
        {
            foreach (GameObject go in built)
            {
                go.asset = false;
                objects.Add(go);
            }
            foreach (GameObject go in built)
            {
                Refresh(go);
            }
        }

        /// <summary>
        /// Calls Awake (once) and OnEnable on each script of the object and its children that has
        /// become active in the hierarchy.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    if (go.activeInHierarchy && !b.enabledInScene)
                    {
                        b.enabledInScene = true;
                        if (!b.awoken)
                        {
                            b.awoken = true;
                            Call(b, "Awake");
                        }
                        Call(b, "OnEnable");
                    }
                    else if (!go.activeInHierarchy)
                    {
                        // Deactivation only clears the flag here; Unity also calls OnDisable on
                        // the script.
                        b.enabledInScene = false;
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !doomed.Contains(obj))
            {
                doomed.Add(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                }
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                Destroying(c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                Destroying(c);
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        // A script that has started hears of its end.
        static void Destroying(Component c)
        {
            // Unity also sends OnDestroy to a script whose object was active, so it was awoken,
            // even if Start never ran. Here such a script hears nothing.
            if (c is MonoBehaviour b && b.started)
            {
                Call(b, "OnDestroy");
            }
        }

        /// <summary>
        /// Copies the whole hierarchy; references into the original point at their copies.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> built = new List<GameObject>();
            GameObject root = CloneTree(original, null, map, built);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToArray())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, map);
                }
            }
            if (parent != null)
            {
                root.transform.SetParent(parent, false);
            }
            Wake(built);
            return root;
        }

        static GameObject CloneTree(GameObject from, Transform parent, Dictionary<object, object> map, List<GameObject> built)
        {
            GameObject go = new GameObject(from.name, false);
            go.asset = true;
            go.tag = from.tag;
            go.SetActive(from.activeSelf);
            built.Add(go);
            map[from] = go;
            map[from.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localScale = from.transform.localScale;
            go.transform.localEulerAngles = from.transform.localEulerAngles;
            foreach (Component c in from.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in from.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map, built);
            }
            return go;
        }

        // The public fields are the serialized ones; the others keep their initial values.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    // Unity also copies private fields marked SerializeField, which are skipped
                    // here. A public field of a type Unity does not serialize, such as a
                    // Dictionary, is shared by reference with the clone here instead of starting
                    // fresh.
                    if (!f.IsInitOnly && !f.IsNotSerialized)
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case Object obj:
                    return map.TryGetValue(obj, out object copy) ? copy : obj;
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        newArray.SetValue(Remap(array.GetValue(i), map), i);
                    }
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(Remap(item, map));
                    }
                    return newList;
                case UnityEventBase unityEvent:
                    return unityEvent.Copy(d => d.Target != null && map.TryGetValue(d.Target, out object target)
                        ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d);
                default:
                    return value;
            }
        }

        static List<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> match)
        {
            return objects.ToArray().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>())
                .Where(b => !b.destroyed && b.enabledInScene && match(b)).ToList();
        }

        static bool Running(MonoBehaviour b)
        {
            return !b.destroyed && b.gameObject.activeInHierarchy;
        }

        // Found on the class or its bases, public or not, as the engine finds them.
        static void Call(MonoBehaviour b, string name)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(b.GetType(), name)] = method;
            }
            // A Start that returns IEnumerator is run as a coroutine by Unity. Here the call only
            // creates the iterator, so the method's body never runs.
            if (method != null)
            {
                // An exception thrown by a script leaves Step at once and ends the frame here.
                // Unity logs it and goes on calling the other scripts.
                method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
