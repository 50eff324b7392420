// Stand-in for the Unity engine: rendering and audio hold what the scripts set and draw nothing;
// art (textures, sprites, clips) is blank placeholders with a name, and a clip has a length.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class Material
    {
        public readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { ["_Color"] = Color.white };
        public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Color color { get => colors["_Color"]; set => colors["_Color"] = value; }
        public void SetColor(string name, Color value) => colors[name] = value;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;

        internal Material Copy()
        {
            var copy = new Material();
            foreach (var c in colors) copy.colors[c.Key] = c.Value;
            foreach (var t in textures) copy.textures[t.Key] = t.Value;
            foreach (var o in offsets) copy.offsets[o.Key] = o.Value;
            return copy;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        internal override void Copied() => material = material.Copy();
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        float level = 1;
        public float volume { get => level; set => level = Mathf.Clamp(value, 0, 1); }
        public bool loop;
        public bool isPlaying { get; private set; }
        float time;

        public void Play()
        {
            time = 0;
            isPlaying = clip != null;
        }

        /// <summary>
        /// Unity moves a playing clip on by itself, but in this stub time passes only through this
        /// call, at the absolute pitch. A clip that is not looped stops once its length is reached.
        /// </summary>
        internal void Advance(float seconds)
        {
            if (!isPlaying) return;
            time += seconds * Mathf.Abs(pitch);
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else isPlaying = false;
        }
    }

    public class Canvas : Behaviour { }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
        public static float fogEndDistance;
    }
}
