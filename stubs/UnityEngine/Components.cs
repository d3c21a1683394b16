// Stand-in for UnityEngine's physics, animation, rendering and sound components: own code. Nothing is
// drawn or heard; Physics2D answers circle overlaps and the Animator plays the host's clips and sends
// their events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
        /// <summary>
        /// Returns the single color field whatever propertyName is given, whereas Unity's GetColor
        /// reads the named shader property.
        /// </summary>
        public Color GetColor(string propertyName) => color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material sharedMaterial;
        [NonSerialized] Material own;
        /// <summary>This renderer's own copy of its material, as in Unity.</summary>
        public Material material
        {
            get => own ??= sharedMaterial == null ? new Material() : new Material(sharedMaterial);
            set { sharedMaterial = value; own = null; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component { }
    public class Light : Behaviour { public float intensity = 1; }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5;
        /// <summary>
        /// Gives whichever Camera the runtime finds first and never checks the MainCamera tag,
        /// which Unity's Camera.main requires.
        /// </summary>
        public static Camera main => Runtime.FindObjectOfType(typeof(Camera)) as Camera;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        /// <summary>
        /// Play and both PlayOneShot overloads have empty bodies here and nothing is heard, unlike
        /// Unity, which plays the clip.
        /// </summary>
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool Meets(Vector2 point, float radius) => false;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// Uses radius as given and only the transform's position, ignoring the transform's scale
        /// and the collider offset that Unity applies.
        /// </summary>
        internal override bool Meets(Vector2 point, float r)
        {
            Vector3 d = transform.position - (Vector3)point;
            return new Vector2(d.x, d.y) is var v && v.x * v.x + v.y * v.y <= (radius + r) * (radius + r);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// The box stays axis-aligned here, without the rotation, scale and offset that Unity
        /// applies to a BoxCollider2D.
        /// </summary>
        internal override bool Meets(Vector2 point, float r)
        {
            Vector3 c = transform.position;
            float dx = Math.Max(Math.Abs(point.x - c.x) - size.x / 2, 0);
            float dy = Math.Max(Math.Abs(point.y - c.y) - size.y / 2, 0);
            return dx * dx + dy * dy <= r * r;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            Collider2D[] all = OverlapCircleAll(point, radius, layerMask);
            return all.Length > 0 ? all[0] : null;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            var found = new List<Collider2D>();
            foreach (Component c in Runtime.live)
                if (c is Collider2D col && col.isActiveAndEnabled && (layerMask & (1 << col.gameObject.layer)) != 0 && col.Meets(point, radius))
                    found.Add(col);
            return found.ToArray();
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        public bool loop = true;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    /// <summary>Layer 0 plays the clip of the int parameter "State" (or the one Play names); other
    /// layers play what Play names. Each event is sent to this object when its time is passed.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public Dictionary<int, AnimationClip> states = new Dictionary<int, AnimationClip>();
        public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        [NonSerialized] readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        [NonSerialized] readonly AnimationClip[] playing = new AnimationClip[4];
        [NonSerialized] readonly float[] times = new float[4];
        [NonSerialized] readonly float[] weights = { 1, 0, 0, 0 };

        public void SetInteger(string name, int value)
        {
            bool changed = !ints.TryGetValue(name, out int old) || old != value;
            ints[name] = value;
            if (name == "State" && changed) Start(0, states.TryGetValue(value, out AnimationClip clip) ? clip : null);
        }

        public void Play(string stateName) => Play(stateName, 0);
        public void Play(string stateName, int layer) => Start(layer, clips.TryGetValue(stateName, out AnimationClip clip) ? clip : null);
        /// <summary>
        /// Here the weight only decides, in Advance, whether a layer sends its events, whereas
        /// Unity blends the layers' poses by weight.
        /// </summary>
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;

        void Start(int layer, AnimationClip clip)
        {
            playing[layer] = clip;
            times[layer] = 0;
        }

        internal void Advance(float dt)
        {
            for (int layer = 0; layer < playing.Length; layer++)
            {
                AnimationClip clip = playing[layer];
                if (clip == null || clip.length <= 0) continue;
                float from = times[layer], to = from + dt * speed;
                bool wrapped = clip.loop && to >= clip.length;
                if (wrapped) to -= clip.length;
                else if (to > clip.length) to = clip.length;
                times[layer] = to;
                if (weights[layer] <= 0) continue;
                foreach (AnimationEvent e in clip.events.ToArray())
                {
                    bool passed = wrapped ? e.time > from || e.time <= to : e.time > from && e.time <= to;
                    if (passed && playing[layer] == clip && isActiveAndEnabled)
                        Runtime.Send(gameObject, e.functionName, e.intParameter, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
