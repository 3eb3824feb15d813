// Stand-in for the Unity engine: sound, fonts, materials, shaders and meshes (compile-level; nothing
// is played or drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, DXT1 = 10, DXT5 = 12 }

    public enum FontStyle { Normal }

    public struct CharacterInfo
    {
        public int advance;
    }

    /// A font without glyphs: each character advances by half the font size.
    public class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }
        /// <summary>
        /// Always true here; Unity returns false for a character not yet in the font texture.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
        {
            info = new CharacterInfo { advance = size / 2 };
            return true;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        /// The shader of that name (the same object for the same name).
        public static Shader Find(string name)
        {
            // Any name yields a shader here; Unity's Shader.Find returns null when no shader has
            // that name.
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public int renderQueue { get; set; } = 2000;
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials { get; set; } = new Material[0];
        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = value == null ? new Material[0] : new[] { value }; }
        }
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class AudioClip : Object
    {
        public bool UnloadAudioData() { return true; }
    }

    /// Plays nothing: isPlaying is true between Play and Stop (or Pause) only when there is a clip.
    public class AudioSource : Behaviour
    {
        bool playing, paused;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying { get { return clip != null && playing && !paused; } }
        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
    }

    public class AudioListener : Behaviour
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }

    public class AudioMixer : Object
    {
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            // One group named by the path, whatever it is; Unity returns only the groups that
            // match, possibly none.
            return new[] { new AudioMixerGroup { name = subPath } };
        }
        public bool SetFloat(string name, float value) { return true; }
    }
}
