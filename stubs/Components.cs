// Stand-in for the Unity engine's built-in components (colliders, Rigidbody2D, Animator,
// SpriteRenderer, ParticleSystem, AudioSource, Camera) and Physics2D. Nothing is drawn, animated
// or heard: each keeps the state that the scripts set, a body moves by its velocity (no gravity
// or solver), and contacts are reported by the host through Physics2D.Contact.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 centerOfMass;
        public bool freezeRotation;
        public bool fixedAngle;
        public bool isKinematic;
        public float gravityScale = 1f;

        // A body of unit mass: the force acts for one physics step.
        public void AddRelativeForce(Vector2 force)
        {
            velocity = velocity + force * Time.deltaTime;
        }
    }

    public static class Physics2D
    {
        internal static readonly List<KeyValuePair<Collider2D, Collider2D>> ignored = new List<KeyValuePair<Collider2D, Collider2D>>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add(new KeyValuePair<Collider2D, Collider2D>(collider1, collider2));
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            return ignored.Exists(p => (p.Key == collider1 && p.Value == collider2) || (p.Key == collider2 && p.Value == collider1));
        }

        /// <summary>
        /// The host's contact, as the engine's solver would report it: trigger messages when either
        /// collider is a trigger, else collision messages, to both objects. Nothing is sent while
        /// either collider is off, its object inactive, or the pair ignored.
        /// </summary>
        public static void Contact(Collider2D a, Collider2D b, bool enter = true)
        {
            if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || GetIgnoreCollision(a, b))
                return;
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", b);
                b.gameObject.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", a);
            }
            else if (enter)
            {
                a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
                b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        // Nothing is animated: the state that is played is not drawn.
        public void Play(string stateName, int layer, float normalizedTime)
        {
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            bools.TryGetValue(name, out value);
            return value;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = new Color(1f, 1f, 1f, 1f);
        public float startSpeed;
        public float startLifetime;
        public float emissionRate;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AudioClip : Object
    {
    }

    // Plays nothing: it logs the clip it starts, and a clip with no sound file plays until stopped.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("sound " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Debug.Log("sound " + clip.name);
        }
    }

    public class Camera : Behaviour
    {
    }
}
