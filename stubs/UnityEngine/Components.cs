// Stand-in for Unity's built-in components and assets (not Unity itself): renderers, text mesh,
// sprites and textures, audio (each sound is a console line), particles; and the UI's Text and
// InputField.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Components here only hold fields. A renderer's material is created white on first read, and
    /// each clone gets its own copy with the same color.
    /// </summary>
    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled = true;
        public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
        internal override Component CloneFor(GameObject go)
        {
            var c = (Renderer)base.CloneFor(go);
            c._material = _material == null ? null : new Material { color = _material.color };
            return c;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing: each sound it starts is written as a console line.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1f;
        /// <summary>
        /// isPlaying turns false only through Stop, unlike Unity, where it also clears when a clip
        /// that does not loop finishes.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Engine.Say("audio", (loop ? "music " : "play ") + (clip != null ? clip.name : "")); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { Engine.Say("audio", "sound " + (c != null ? c.name : "")); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Engine.Say("particles", name); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public bool supportRichText = true, resizeTextForBestFit;
    }

    /// <summary>A text field; the game's own keyboard writes its text.</summary>
    public class InputField : Behaviour
    {
        public string text = "";
        public bool isFocused { get; private set; }
        public bool wasCanceled { get; private set; }
        public void Select() { isFocused = true; }
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { isFocused = false; }
    }
}
