// Stand-in for the game engine (UnityEngine): plain holders for what is drawn and heard. Nothing is
// drawn; the start prints what the screen would show.
namespace UnityEngine
{
    public class Texture : Object
    {
        public float mipMapBias;
        internal Texture(string name) { this.name = name; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(string name) : base(name) { }
    }

    public class Shader : Object
    {
        internal Shader(string name) { this.name = name; }
        /// <summary>
        /// Does nothing here, whereas in Unity it prepares every loaded shader ahead of drawing.
        /// </summary>
        public static void WarmupAllShaders() { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Shader shader = new Shader("Unlit/Transparent");

        public Material(string name) { this.name = name; }
        internal Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            shader = source.shader;
        }

        public Texture GetTexture(string property) { return property == "_MainTex" ? mainTexture : null; }
    }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;

        public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

        // Made on first read, so the renderer gets a material of its own.
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    shared = shared == null ? new Material("Default") : new Material(shared);
                    instanced = true;
                }
                return shared;
            }
            set { shared = value; instanced = true; }
        }

        // A unit placeholder box, scaled by the transform.
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        internal override void CopyFrom(Component source)
        {
            shared = ((Renderer)source).shared;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public float characterSize = 1;

        internal override void CopyFrom(Component source)
        {
            TextMesh t = (TextMesh)source;
            text = t.text;
            color = t.color;
            characterSize = t.characterSize;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 480 by 800 here, whatever the display, while Unity reports the real resolution.
        /// The camera's point conversions depend on these values.
        /// </summary>
        public static int width { get { return 480; } }
        public static int height { get { return 800; } }
        public static float dpi { get { return 0; } }
    }

    // Orthographic, over the whole screen.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        static Camera mainCamera;

        /// <summary>
        /// The first camera constructed becomes main for good. Unity instead returns the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public Camera() { mainCamera = mainCamera ?? this; }

        public static Camera main { get { return mainCamera; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                               c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z + c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                               ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }

        internal override void CopyFrom(Component source) { orthographicSize = ((Camera)source).orthographicSize; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    // Plays nothing: it writes the clip's name, so what is heard (and muted) shows.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Engine.Out.WriteLine("Sound: " + (clip == null ? "none" : clip.name)); }
    }

    // Draws nothing.
    public static class GUILayout
    {
        public static void BeginArea(Rect area) { }
        public static void EndArea() { }
        public static void Box(string text) { }
    }
}
