// A stand-in for the Unity engine (not Unity itself): camera, bodies, colliders, sprites and animators.
// Nothing is drawn and no physics runs: the values are kept for the scripts and the host to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera over a screen of pixelWidth × pixelHeight.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public int pixelWidth { get; set; }
        public int pixelHeight { get; set; }

        /// <summary>
        /// The first enabled camera tagged MainCamera on an active object.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        float UnitsPerPixel => 2 * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * UnitsPerPixel,
                               centre.y + (position.y - pixelHeight / 2f) * UnitsPerPixel,
                               centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3((position.x - centre.x) / UnitsPerPixel + pixelWidth / 2f,
                               (position.y - centre.y) / UnitsPerPixel + pixelHeight / 2f,
                               position.z - centre.z);
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public RigidbodyType2D bodyType { get; set; }
        public float angularVelocity { get; set; }
    }

    public class Collider2D : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// Keeps the parameters as the scripts set them; a trigger counts how often it was set.
    /// </summary>
    public class Animator : Behaviour
    {
        [NonSerialized]
        public readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public void SetBool(string name, bool value)
        {
            values[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            values[name] = value;
        }

        public void SetTrigger(string name)
        {
            values[name] = (values.TryGetValue(name, out object count) ? (int)count : 0) + 1;
        }
    }
}
