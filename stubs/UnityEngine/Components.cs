// Stand-in for the Unity engine (not Unity's code): rendering, audio, UI and navigation pieces as
// plain data, with no renderer, sound or navmesh behind them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<int, Vector2> offsets = new Dictionary<int, Vector2>();

        public Color color = Color.white;

        public void SetTextureOffset(int nameID, Vector2 value)
        {
            offsets[nameID] = value;
        }

        public Vector2 GetTextureOffset(int nameID) => offsets.TryGetValue(nameID, out Vector2 v) ? v : new Vector2(0, 0);
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        /// <summary>
        /// Plays nothing in this stub, unlike Unity, where PlayOneShot plays the clip on this
        /// source; the overload with a volume scale is the same.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class ParticleSystem : Component
    {
        Color start = Color.white;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor
            {
                get => system.start;
                set => system.start = value.color;
            }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient { color = color };
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public Sprite sprite;

        /// <summary>
        /// Clamped to 0..1, as Unity's is.
        /// </summary>
        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// No navmesh: the agent heads straight for its destination at speed until it is within
    /// stoppingDistance, and moves its object that way unless updatePosition is off.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        bool hasDestination;

        public float speed = 3.5f;
        public float stoppingDistance;
        public bool updatePosition = true;
        public Vector3 destination;

        /// <summary>
        /// Always accepts the destination and returns true in this stub, unlike Unity, which
        /// returns false when no path can be requested, for instance when the agent is not on a
        /// navmesh.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        public Vector3 desiredVelocity
        {
            get
            {
                Vector3 d = destination - transform.position;
                return hasDestination && d.magnitude > stoppingDistance ? d.normalized * speed : Vector3.zero;
            }
        }
    }
}

namespace UnityEngine.Experimental.Rendering
{
    /// <summary>
    /// beginFrameRendering is raised once a frame with the scene's cameras.
    /// </summary>
    public static class RenderPipeline
    {
        public static event Action<Camera[]> beginFrameRendering;

        internal static void Raise(Camera[] cameras)
        {
            beginFrameRendering?.Invoke(cameras);
        }

        internal static void Clear()
        {
            beginFrameRendering = null;
        }
    }
}
