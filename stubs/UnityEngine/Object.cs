// A stand-in for the Unity engine (not Unity itself): objects, components, Instantiate and Destroy.
// It draws nothing and simulates no physics; the host program runs the frames through EngineLoop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Instantiate(original, parent, false);
        }

        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            GameObject copy = Copy(original, parent);
            // Only the position keeps its world value in this stub; Unity's worldPositionStays
            // also keeps the copy's world rotation and scale.
            if (worldPositionStays)
                copy.transform.position = original.transform.position;
            return copy;
        }

        /// <summary>
        /// The object and its children go at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            EngineLoop.destroyQueue.Add(obj);
        }

        /// <summary>
        /// The components of type T on the objects active in the hierarchy.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so T as GameObject gives an empty array here, while
            // Unity returns the active GameObjects.
            return EngineLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        // Copies the hierarchy, then every component's fields; references into the original point to the copy.
        static GameObject Copy(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component component)
                    CopyFields(component, (Component)pair.Value, map);
            }
            return copy;
        }

        static GameObject CopyObject(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            Type[] transformType = original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes;
            var copy = new GameObject(original.name, transformType) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent, false);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
                map[component] = copy.AddComponent(component.GetType());
            for (int i = 0; i < original.transform.childCount; i++)
                CopyObject(original.transform.GetChild(i).gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields without SerializeField are copied too, unlike Unity's
                    // Instantiate, which copies only serialized fields.
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                        field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.TryGetValue(obj, out Object inside) ? inside : obj;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // A List is returned as it is, so the original and the copy share it and its Object
            // elements are not remapped; Unity gives the copy its own serialized list.
            return value;
        }
    }

    public class Component : Object
    {
        [NonSerialized]
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool started;

        /// <summary>
        /// Calls the method by name once the game time has advanced by the delay.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            EngineLoop.invokes.Add((this, methodName, Time.time + time));
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// The object has a RectTransform when one of the types asks for it, else a Transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
            EngineLoop.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
            // object's scripts here.
            active = value;
        }

        public Component AddComponent(Type type)
        {
            return Attach((Component)Activator.CreateInstance(type, true));
        }

        Component Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The first component assignable to T, or null.
        /// </summary>
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined gives an empty array in this stub, where Unity throws.
            return EngineLoop.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Calls the method by name on every script of this object, with the value where it takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                EngineLoop.Call(script, methodName, value);
        }
    }

    /// <summary>
    /// A parent's position is added to its children's; rotation and scale are not applied to them.
    /// </summary>
    public class Transform : Component
    {
        [NonSerialized]
        Transform parentTransform;
        [NonSerialized]
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent => parentTransform;
        public int childCount => children.Count;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            // Only the position is restored; Unity's worldPositionStays also keeps the world
            // rotation and scale.
            if (worldPositionStays)
                position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// The position in the parent, as localPosition.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
