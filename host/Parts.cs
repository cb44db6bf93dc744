/*
 * Small helpers that every scene builder uses to create objects, placeholder art, texts, buttons,
 * colliders and animation clips. Materials and audio clips are cached by name, so asking for the
 * same name again returns the same shared instance. A static counter hands each new button the
 * next cell of a screen grid, which makes button positions depend on the order of creation. Switch
 * builds clips that turn named children on and off, with Constant and Fade supplying the curves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    // Small builders for the scene: objects, blank art, texts, buttons and clips.
    static class Parts
    {
        /// <summary>
        /// Name-keyed caches: every sprite that uses the same texture name gets one shared
        /// material.
        /// </summary>
        static readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();
        static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
        /// <summary>
        /// The next free button cell. It only ever grows and is never reset.
        /// </summary>
        static int buttonCell;

        public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
        {
            GameObject g = new GameObject(name);
            // Without a parent the object stays at the scene root, so its local position is also
            // its world position.
            if (parent != null) g.transform.parent = parent;
            g.transform.localPosition = new Vector3(x, y, 0);
            return g;
        }

        public static GameObject Hidden(string name, Transform parent, float x = 0, float y = 0)
        {
            GameObject g = Obj(name, parent, x, y);
            g.SetActive(false);
            return g;
        }

        public static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

        // A blank placeholder texture, named after what it stands for.
        public static Material Art(string texture)
        {
            // On the first request for a name, a material and its placeholder texture are created
            // and stored under that name; later requests return the stored one.
            if (!materials.TryGetValue(texture, out Material m))
                materials[texture] = m = new Material(texture) { mainTexture = new Texture2D(texture) };
            return m;
        }

        public static Renderer Sprite(GameObject g, string texture, float w = 1, float h = 1)
        {
            // The shared material is used, so changing it changes every sprite with that texture.
            Renderer r = g.AddComponent<Renderer>();
            r.sharedMaterial = Art(texture);
            g.transform.localScale = new Vector3(w, h, 1);
            return r;
        }

        public static GameObject Sprite(string name, Transform parent, string texture, float x = 0, float y = 0, float w = 1, float h = 1)
        {
            GameObject g = Obj(name, parent, x, y);
            Sprite(g, texture, w, h);
            return g;
        }

        public static TextMesh Text(string name, Transform parent, string text = "", float x = 0, float y = 0)
        {
            GameObject g = Obj(name, parent, x, y);
            g.AddComponent<Renderer>();
            // Texts get a fixed 0.3 scale; callers that need another size set it afterwards.
            g.transform.localScale = new Vector3(0.3f, 0.3f, 1);
            TextMesh t = g.AddComponent<TextMesh>();
            t.text = text;
            return t;
        }

        // A text whose code plays its default animation (a flash).
        public static TextMesh FlashText(string name, Transform parent, string text = "", float x = 0, float y = 0)
        {
            TextMesh t = Text(name, parent, text, x, y);
            Clips(t.gameObject, ("Flash", 0.3f, null));
            return t;
        }

        public static AudioClip Sound(string name)
        {
            if (!clips.TryGetValue(name, out AudioClip c)) clips[name] = c = new AudioClip(name);
            return c;
        }

        public static Animation Clips(GameObject g, params (string name, float length, string eventName)[] list)
        {
            // An existing Animation is reused, so repeated Clips or Switch calls add clips to the
            // same component.
            Animation a = g.GetComponent<Animation>() ?? g.AddComponent<Animation>();
            foreach ((string name, float length, string eventName) in list)
                a.AddClip(Clip(name, length, eventName), name);
            return a;
        }

        static AnimationClip Clip(string name, float length, string eventName)
        {
            AnimationClip clip = new AnimationClip(name, length);
            // When an event name is given, the event fires at the very end of the clip.
            if (eventName != null) clip.AddEvent(new AnimationEvent { time = length, functionName = eventName });
            return clip;
        }

        // A clip that shows or hides the children at the paths: each is shown while its curve is 1.
        public static void Switch(GameObject g, string name, float length, string eventName, params (string path, AnimationCurve active)[] curves)
        {
            AnimationClip clip = Clip(name, length, eventName);
            // The curve drives the child's active flag. The path is the child's name relative to
            // g, so renaming that child breaks the clip.
            foreach ((string path, AnimationCurve active) in curves) clip.SetCurve(path, typeof(GameObject), "m_IsActive", active);
            Clips(g).AddClip(clip, name);
        }

        /// <summary>
        /// A single key at time 0, which holds the value for the whole clip.
        /// </summary>
        public static AnimationCurve Constant(float value) { return new AnimationCurve(new Keyframe(0, value)); }

        public static BoxCollider2D Box(GameObject g, float w, float h, string tag = null, bool trigger = false)
        {
            BoxCollider2D c = g.AddComponent<BoxCollider2D>();
            c.size = new Vector2(w, h);
            c.isTrigger = trigger;
            if (tag != null) g.tag = tag;
            return c;
        }

        // A button on layer 10 with a place of its own on the 480 x 800 screen (a grid of 60 px cells
        // above the bottom 170 px, which stay free for the player's taps).
        public static T Button<T>(Transform parent, string name = null) where T : GUIButton
        {
            // The object name defaults to the type name and also becomes the button's texture
            // name.
            GameObject g = Obj(name ?? typeof(T).Name, parent);
            // With 8 columns of 60 px each, the grid spans the 480 px width. For example, cell 9
            // is column 1, row 1, which puts the button at screen (90, 710).
            int column = buttonCell % 8, row = buttonCell / 8;
            buttonCell++;
            g.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(30 + 60 * column, 770 - 60 * row, 0));
            g.layer = 10;
            Sprite(g, g.name, 0.7f, 0.7f);
            Box(g, 1, 1);
            return g.AddComponent<T>();
        }

        // A dialog: an object with its Animation (no clips: its transitions end on the next frame).
        public static T Dialog<T>(Transform parent, bool shown = false) where T : Component
        {
            GameObject g = Obj(typeof(T).Name, parent);
            g.AddComponent<Animation>();
            // The component is added after the object is deactivated, so it is attached to an
            // inactive object unless shown is true.
            if (!shown) g.SetActive(false);
            return g.AddComponent<T>();
        }

        /// <summary>
        /// The curve goes from 1 at time 0 down to 0 at time 1.
        /// </summary>
        public static AnimationCurve Fade() { return new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0)); }
    }
}
