// Stand-in for the Unity engine: the built-in components the scripts use. Nothing is drawn, played or simulated:
// they hold their values, sounds are printed, and colliders are boxes for Raycast and IsTouchingLayers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        /// <summary>Prints the clip and its volume, so sound settings can be seen.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) =>
            Console.WriteLine("sound " + (clip == null ? "null" : clip.name) + " volume " + Mathf.Text(volume));
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        public float torque;
        public void AddTorque(float torque) => this.torque += torque;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size => new Vector2(1, 1);
        internal (Vector2 min, Vector2 max) Box => transform.Box(offset, Size);

        // Touching edges count as overlapping.
        internal bool Overlaps((Vector2 min, Vector2 max) other)
        {
            var box = Box;
            return box.min.x <= other.max.x && other.min.x <= box.max.x && box.min.y <= other.max.y && other.min.y <= box.max.y;
        }

        internal bool Holds(Vector2 p) => Overlaps((p, p));

        /// <summary>True when this box overlaps an enabled collider's box on a layer in the mask.</summary>
        public bool IsTouchingLayers(LayerMask layerMask) =>
            enabled && Engine.Colliders().Any(c => c.gameObject != gameObject && (layerMask.value & (1 << c.gameObject.layer)) != 0 && Overlaps(c.Box));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Size => new Vector2(2 * radius, 2 * radius);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>Hits an enabled collider whose box holds the origin; the direction is not followed.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { point = origin, collider = Engine.Colliders().FirstOrDefault(c => c.Holds(origin)) };
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>The start gives pointer positions in world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float gravityModifier;
        public bool enableEmission = true;
        public float startDelay;
        public float startLifetime = 5;
        /// <summary>The live particles, which the start places.</summary>
        public Particle[] particles = new Particle[0];

        public int particleCount => particles.Length;

        public int GetParticles(Particle[] into)
        {
            Array.Copy(particles, into, Math.Min(into.Length, particles.Length));
            return Math.Min(into.Length, particles.Length);
        }

        public void SetParticles(Particle[] from, int size) => particles = from.Take(size).ToArray();

        public struct Particle
        {
            public Vector3 position;
            public Color color;
            public override string ToString() => position + " " + color;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
