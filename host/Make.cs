/*
 * Holds the helpers the scene builders use to make named objects, sprites, sounds, sprite
 * renderers, labels, images, buttons, animation clips and colliders. It also holds the layer
 * numbers that the masks are built from. Both Prefab overloads hand the object to
 * Runtime.MakePrefab and return their argument, so calls nest inside expressions.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Small builders for the scenes: objects, placeholder art and sounds, UI and prefabs.</summary>
    public static class Make
    {
        /// <summary>
        /// These are layers 8 to 13, and masks elsewhere are built as 1 &lt;&lt; layer.
        /// </summary>
        public const int ObjectLayer = 8, EnemyLayer = 9, ItemLayer = 10, ToolLayer = 11, GhostLayer = 12, PlayerLayer = 13;

        public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0)
        {
            var g = new GameObject(name);
            // The parent is set before the position, so x and y are local to the parent; with no
            // parent they are world coordinates.
            if (parent != null) g.transform.parent = parent;
            g.transform.localPosition = new Vector3(x, y, 0);
            return g;
        }

        public static GameObject Hidden(string name, Transform parent = null)
        {
            GameObject g = Go(name, parent);
            g.SetActive(false);
            return g;
        }

        /// <summary>Blank placeholder art: a sprite that only has a name.</summary>
        public static Sprite Sprite(string name) => new Sprite { name = name };

        public static Sprite[] Sprites(string name, int count)
        {
            var s = new Sprite[count];
            // Names run from name0 to name(count - 1), and a count of 0 gives an empty array.
            for (int i = 0; i < count; i++) s[i] = Sprite(name + i);
            return s;
        }

        /// <summary>A silent placeholder sound.</summary>
        public static AudioClip Sound(string name) => new AudioClip { name = name };

        public static SpriteRenderer Art(GameObject g, string sprite)
        {
            var r = g.AddComponent<SpriteRenderer>();
            r.sprite = Sprite(sprite);
            return r;
        }

        public static Text Label(string name, Transform parent, string text = "")
        {
            Text t = Go(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Picture(string name, Transform parent) => Go(name, parent).AddComponent<Image>();

        public static Button Button(string name, Transform parent, UnityAction click = null)
        {
            GameObject g = Go(name, parent);
            // The Image is added before the Button, so every button has an Image that callers
            // fetch with GetComponent<Image>.
            g.AddComponent<Image>();
            var b = g.AddComponent<Button>();
            if (click != null) b.onClick.AddListener(click);
            return b;
        }

        public static T Prefab<T>(T part) where T : Component
        {
            Runtime.MakePrefab(part.gameObject);
            return part;
        }

        public static GameObject Prefab(GameObject g)
        {
            Runtime.MakePrefab(g);
            return g;
        }

        /// <summary>
        /// Each tuple becomes an AnimationEvent that calls function with value at time; with no
        /// tuples the clip has no events.
        /// </summary>
        public static AnimationClip Clip(string name, float length, bool loop, params (float time, string function, int value)[] events)
        {
            var clip = new AnimationClip { name = name, length = length, loop = loop };
            foreach (var e in events)
                clip.events.Add(new AnimationEvent { time = e.time, functionName = e.function, intParameter = e.value });
            return clip;
        }

        public static T Collider<T>(GameObject g, int layer) where T : Collider2D
        {
            // The layer is set before the collider is added, and the new collider is returned so
            // the caller can size it.
            g.layer = layer;
            return g.AddComponent<T>();
        }
    }
}
