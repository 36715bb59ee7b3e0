// A stand-in for the Unity engine (not Unity itself): the frame loop that the Unity player runs,
// here called by the host program, with time, input and the application settings the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Empties the scene and sets the game time back to 0, ready for a new scene.
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Time.time = 0;
            Input.touches = new Touch[0];
        }

        /// <summary>
        /// One frame: Start on the scripts that have not started, Update on all, the Invoke calls
        /// that have come due, then the objects given to Destroy are removed.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> scripts = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && script.enabled && script.gameObject.activeInHierarchy)
                    Call(script, "Update");
            }
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                Call(due.target, due.method);
            }
            foreach (GameObject obj in destroyQueue.ToList())
            {
                obj.transform.SetParent(null, false);
                Remove(obj);
            }
            destroyQueue.Clear();
        }

        static void Remove(GameObject obj)
        {
            objects.Remove(obj);
            invokes.RemoveAll(i => i.target.gameObject == obj);
            foreach (Transform child in obj.transform.children)
                Remove(child.gameObject);
        }

        /// <summary>
        /// Calls a method of the script by name, whatever its access, with the argument where it takes one.
        /// </summary>
        internal static void Call(MonoBehaviour target, string name, object argument = null)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            return methods[(type, name)] = found;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public enum KeyCode
    {
        Space = 32,
        A = 97,
        D = 100
    }

    /// <summary>
    /// The touches are those the host sets; there is no keyboard.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
