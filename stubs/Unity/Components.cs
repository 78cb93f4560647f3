// Stand-in for Unity's built-in components and assets, as plain data with the members the game's
// scripts use: Camera, Rigidbody, Collider, Collision, audio, animation, renderers, UI Text.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.MainCamera();
    }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }

    /// <summary>Moves by its velocity each frame unless kinematic or frozen; no gravity, no contacts.</summary>
    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool isKinematic;
        public Vector3 velocity;
        public float mass = 1;

        public void AddForce(Vector3 force) => velocity += force / mass * Time.deltaTime;
    }

    public class Collider : Component { }

    /// <summary>Made by the host, as the physics would, for OnCollisionEnter.</summary>
    public class Collision
    {
        public Collision(Collider collider, Vector3 impulse)
        {
            this.collider = collider;
            this.impulse = impulse;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Vector3 impulse { get; }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Play makes isPlaying true for the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        private double startedAt, endsAt;

        public bool isPlaying => Engine.now < endsAt;
        public float time => isPlaying ? (float)(Engine.now - startedAt) : 0;

        /// <summary>Plays nothing while disabled or on an inactive object.</summary>
        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return;
            }
            startedAt = Engine.now;
            endsAt = clip == null ? 0 : Engine.now + clip.length;
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
        public float normalizedTime;
    }

    public class Animator : Behaviour
    {
        private int state;
        private double playedAt;

        public void Play(int stateNameHash)
        {
            state = stateNameHash;
            playedAt = Engine.now;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { nameHash = state, normalizedTime = (float)(Engine.now - playedAt) };
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;

        public bool Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Behaviour
    {
        private Material own;

        /// <summary>Each renderer, clones included, gets its own material.</summary>
        public Material material { get => own ??= new Material(); set => own = value; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }

    public class Font : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Font font;
    }
}
