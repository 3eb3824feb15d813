// Stand-in for the Unity engine: data and files (Application, PlayerPrefs, Resources with the prefab
// descriptions, Texture2D and PNG, WWW, Screen, Debug).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Both names are fixed here, while Unity reads them from the Player Settings. They also
        /// name the default persistentDataPath folder.
        /// </summary>
        public static string companyName { get { return "DefaultCompany"; } }
        public static string productName { get { return "Game"; } }
        public static int targetFrameRate { get; set; } = -1;

        /// UNITY_PERSISTENT_DATA_PATH when set, else ~/.config/unity3d/&lt;company&gt;/&lt;product&gt;; created on use.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", companyName, productName);
                else if (path.Length > 1) path = path.TrimEnd('/');
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string dataPath
        {
            get { string path = Path.Combine(AppContext.BaseDirectory, "Data"); Directory.CreateDirectory(path); return path; }
        }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 720 by 1280 whatever the window, whereas Unity reports the current
        /// resolution.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogError(object message) { Console.Error.WriteLine(Text(message)); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    /// Key-value store kept in the file "prefs" in persistentDataPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static Dictionary<string, object> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "prefs");
                if (values != null && loadedFrom == file) return values;
                values = new Dictionary<string, object>();
                loadedFrom = file;
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                    {
                        string[] f = line.Split('\t');
                        if (f.Length != 3) continue;
                        string key = Unescape(f[1]), v = Unescape(f[2]);
                        if (f[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                        else if (f[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                        else values[key] = v;
                    }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }

        /// <summary>
        /// The file is written only when Save is called. Unity also writes the prefs when the
        /// application quits, which nothing here does.
        /// </summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(loadedFrom, sb.ToString(), new UTF8Encoding(false));
        }
    }

    /// A prefab description (Resources/&lt;path&gt;.prefab): lines "&lt;child path&gt; &lt;Component&gt;..." and
    /// "&lt;field&gt; = &lt;child path&gt;"; '#' starts a comment.
    internal sealed class PrefabDesc
    {
        readonly string path, name;
        readonly List<(string child, string[] types)> objects = new List<(string, string[])>();
        readonly List<(string field, string child)> fields = new List<(string, string)>();
        static Dictionary<string, Type> componentTypes;

        PrefabDesc(string path) { this.path = path; name = path.Substring(path.LastIndexOf('/') + 1); }

        internal static PrefabDesc Parse(string path, string file)
        {
            var desc = new PrefabDesc(path);
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw;
                int hash = line.IndexOf('#');
                if (hash >= 0) line = line.Substring(0, hash);
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words.Length == 3 && words[1] == "=") desc.fields.Add((words[0], words[2]));
                else
                {
                    var types = new string[words.Length - 1];
                    Array.Copy(words, 1, types, 0, types.Length);
                    desc.objects.Add((words[0], types));
                }
            }
            return desc;
        }

        /// Builds the whole tree outside the scene; no Awake runs here.
        internal GameObject Build(bool template)
        {
            var root = new GameObject(name, true);
            if (template) root.prefab = this;
            foreach (var o in objects)
            {
                GameObject go = Child(root, o.child);
                // "inactive" marks an object that the prefab holds switched off.
                foreach (string typeName in o.types)
                    if (typeName == "inactive") go.SetActive(false);
                    else go.AddComponent(ComponentType(typeName));
            }
            foreach (var f in fields)
            {
                GameObject go = Child(root, f.child);
                FieldInfo field = null;
                Component owner = null;
                foreach (Component c in root.components)
                {
                    field = c.GetType().GetField(f.field, BindingFlags.Public | BindingFlags.Instance);
                    if (field != null) { owner = c; break; }
                }
                if (field == null) throw new InvalidOperationException("prefab " + path + ": no root component has a public field " + f.field);
                object value = field.FieldType == typeof(GameObject) ? go : (object)go.GetComponent(field.FieldType);
                if (value == null) throw new InvalidOperationException("prefab " + path + ": " + f.child + " has no " + field.FieldType.Name + " for " + f.field);
                field.SetValue(owner, value);
            }
            return root;
        }

        static GameObject Child(GameObject root, string childPath)
        {
            GameObject go = root;
            if (childPath == ".") return go;
            foreach (string part in childPath.Split('/'))
            {
                Transform next = go.transform.Find(part);
                if (next == null)
                {
                    var made = new GameObject(part, true);
                    made.transform.SetParent(go.transform);
                    next = made.transform;
                }
                go = next.gameObject;
            }
            return go;
        }

        static Type ComponentType(string typeName)
        {
            if (componentTypes == null || !componentTypes.ContainsKey(typeName))
            {
                componentTypes = new Dictionary<string, Type>();
                var assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
                try { assemblies.Add(Assembly.Load("Game")); } catch (Exception) { }
                foreach (Assembly a in assemblies)
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && !t.IsAbstract && typeof(Component).IsAssignableFrom(t) && !componentTypes.ContainsKey(t.Name))
                            componentTypes[t.Name] = t;
                }
            }
            if (componentTypes.TryGetValue(typeName, out Type type)) return type;
            throw new InvalidOperationException("prefab description: unknown component " + typeName);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

        internal static IEnumerable<GameObject> Templates() { return templates.Values; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        /// A GameObject template built from Resources/&lt;path&gt;.prefab; null for anything else.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Unity also loads textures, text assets and other assets by type. Here any type that
            // a GameObject cannot be assigned to gets null, and so does a missing file.
            if (!systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return null;
            if (templates.TryGetValue(path, out GameObject cached) && cached != null) return cached;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file)) return null;
            GameObject template = PrefabDesc.Parse(path, file).Build(true);
            templates[path] = template;
            return template;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var list = new List<Object>();
            foreach (Object o in EngineLoop.AllObjects(true)) if (type.IsInstanceOfType(o)) list.Add(o);
            var result = (Object[])Array.CreateInstance(type, list.Count);
            list.CopyTo(result);
            return result;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        /// <summary>
        /// The data field is never assigned, so bytes is always null, unlike Unity, where it holds
        /// the asset's file contents.
        /// </summary>
        public byte[] bytes { get { return data; } }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        /// <summary>
        /// Does nothing: Unity copies screen pixels into the texture, but no pixels are kept here.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        /// <summary>
        /// Only the reported format changes; Unity also compresses the pixel data, of which there
        /// is none here.
        /// </summary>
        public void Compress(bool highQuality) { format = format == TextureFormat.RGB24 ? TextureFormat.DXT1 : TextureFormat.DXT5; }
        /// <summary>
        /// Ignores the data, whereas Unity fills the texture's pixels from it.
        /// </summary>
        public void LoadRawTextureData(byte[] data) { }
        public bool LoadImage(byte[] data)
        {
            // Only a PNG header is read, for its width and height. Unity also decodes JPG files
            // and loads the pixels, so a JPG returns false here.
            if (!PngSize(data, out int w, out int h)) return false;
            width = w;
            height = h;
            return true;
        }

        internal static bool PngSize(byte[] data, out int w, out int h)
        {
            w = h = 0;
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P') return false;
            w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        /// A valid PNG of the texture's size, every pixel black (nothing is rendered).
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)width);
            BigEndian(ihdr, 4, (uint)height);
            ihdr[8] = 8;  // bit depth
            ihdr[9] = 2;  // RGB
            Chunk(png, "IHDR", ihdr);
            var rows = new byte[(width * 3 + 1) * height];  // filter byte 0 then black pixels, per row
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true)) z.Write(rows, 0, rows.Length);
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static uint[] crcTable;
        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    crcTable[n] = c;
                }
            }
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8; i++) crc = crcTable[(crc ^ head[i]) & 0xFF] ^ (crc >> 8);
            foreach (byte b in data) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            var tail = new byte[4];
            BigEndian(tail, 0, crc ^ 0xFFFFFFFFu);
            s.Write(tail, 0, 4);
        }
    }

    /// Reads a local file (a path or a file:// URL) at once; isDone is true from the start.
    /// `yield return www` resumes the next frame.
    public class WWW
    {
        public byte[] bytes { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            try
            {
                string path = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                // A missing or unreadable file yields an empty array and no error text, whereas
                // Unity's WWW would report the failure through its error property.
                bytes = new byte[0];
            }
        }

        /// <summary>
        /// As with LoadImage, only the texture's size is taken from the bytes.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
        public void Dispose() { }
    }
}
