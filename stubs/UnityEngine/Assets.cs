// Stand-in for the game engine (UnityEngine): assets, asset bundles read from zip archives,
// Resources read from files, the scene manager, and the renderer, camera, particle and audio
// components with their values set and read back. No drawing and no sound output.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine {
    public class TextAsset : Object {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }
    public class Texture : Object {
        public byte[] bytes { get; internal set; }
    }
    public class Texture2D : Texture {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Keeps the bytes as given and returns true for any non-null data, leaving width and
        /// height unchanged; Unity decodes PNG or JPG data, resizes the texture to the image and
        /// returns false for data it cannot decode.
        /// </summary>
        public bool LoadImage(byte[] data) { bytes = data; return data != null; }
    }
    public class AudioClip : Object {
        public byte[] bytes { get; internal set; }
        public float length { get; internal set; }
    }
    public class Shader : Object { }
    public class Material : Object {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;
        public int renderQueue = 2000;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; renderQueue = source.renderQueue; name = source.name; floats = new Dictionary<string, float>(source.floats); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
    }
    public class RuntimeAnimatorController : Object { }
    public class Mesh : Object { }
    public sealed class AssetBundleManifest : Object {
        internal readonly Dictionary<string, string[]> deps = new Dictionary<string, string[]>();
        public string[] GetAllDependencies(string assetBundleName) {
            List<string> all = new List<string>();
            Stack<string> todo = new Stack<string>(new[] { assetBundleName });
            while (todo.Count > 0) {
                string[] d;
                if (!deps.TryGetValue(todo.Pop(), out d)) continue;
                foreach (string n in d) if (!all.Contains(n)) { all.Add(n); todo.Push(n); }
            }
            return all.ToArray();
        }
        /// <summary>Bundles whose name, less ".unity3d", still holds a variant after a dot.</summary>
        public string[] GetAllAssetBundlesWithVariant() {
            return deps.Keys.Concat(deps.Values.SelectMany(v => v)).Distinct()
                .Where(n => Path.GetFileName(n.EndsWith(".unity3d") ? n.Substring(0, n.Length - 8) : n).Contains('.')).ToArray();
        }
    }

    static class AssetFactory {
        /// <summary>Makes the asset of the asked type from an entry's name and bytes.</summary>
        internal static Object Make(Type type, string name, byte[] data) {
            string ext = Path.GetExtension(name).ToLowerInvariant();
            string bare = Path.GetFileNameWithoutExtension(name);
            if (type == null || type == typeof(Object))
                type = ext == ".prefab" ? typeof(GameObject) : ext == ".png" || ext == ".jpg" ? typeof(Texture2D)
                    : ext == ".mp3" || ext == ".ogg" || ext == ".wav" ? typeof(AudioClip) : ext == ".mat" ? typeof(Material) : typeof(TextAsset);
            Object o;
            if (type == typeof(GameObject)) o = new GameObject(bare, true);
            else if (type == typeof(TextAsset)) o = new TextAsset { text = Encoding.UTF8.GetString(data), bytes = data };
            else if (typeof(Texture).IsAssignableFrom(type)) { Texture2D t = new Texture2D(1, 1); t.LoadImage(data); o = t; }
            else if (type == typeof(AudioClip)) o = new AudioClip { bytes = data };
            else if (type == typeof(Material)) o = new Material((Shader)null);
            else if (type == typeof(RuntimeAnimatorController)) o = new RuntimeAnimatorController();
            else if (type == typeof(AssetBundleManifest)) {
                AssetBundleManifest m = new AssetBundleManifest();
                foreach (string line in Encoding.UTF8.GetString(data).Split('\n')) {
                    int i = line.IndexOf(':');
                    if (i <= 0) continue;
                    m.deps[line.Substring(0, i).Trim()] = line.Substring(i + 1).Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                }
                o = m;
            } else return null;
            o.name = bare;
            return o;
        }
    }

    /// <summary>A bundle is a zip archive; each entry is one asset found by its name with or without extension.</summary>
    public class AssetBundle : Object {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        /// <summary>The bundles loaded and not unloaded, by their bytes; a new run of the player forgets them.</summary>
        internal static readonly Dictionary<string, AssetBundle> open = new Dictionary<string, AssetBundle>();

        /// <summary>
        /// Bytes that are not a bundle (not a zip archive), or of a bundle that is loaded and not
        /// unloaded, log an error and give null, as the engine does.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary) {
            string key = Convert.ToBase64String(System.Security.Cryptography.MD5.Create().ComputeHash(binary));
            AssetBundle other;
            if (open.TryGetValue(key, out other) && other != null) {
                Debug.LogError("The AssetBundle can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            AssetBundle ab = new AssetBundle();
            try {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries) {
                        if (e.FullName.EndsWith("/")) continue;
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = e.Open()) s.CopyTo(ms);
                        ab.entries[e.FullName] = ms.ToArray();
                    }
            } catch (InvalidDataException) {
                Debug.LogError("Failed to read data for the AssetBundle.");
                return null;
            }
            return open[key] = ab;
        }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest(binary); }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type) {
            string key = entries.Keys.FirstOrDefault(k => k.Equals(name, StringComparison.OrdinalIgnoreCase))
                ?? entries.Keys.FirstOrDefault(k => Path.ChangeExtension(k, null).Equals(name, StringComparison.OrdinalIgnoreCase)
                    || Path.GetFileNameWithoutExtension(k).Equals(name, StringComparison.OrdinalIgnoreCase));
            if (key == null) return null;
            Object o;
            if (!loaded.TryGetValue(key + "|" + type.Name, out o) || o == null)
                loaded[key + "|" + type.Name] = o = AssetFactory.Make(type, key, entries[key]);
            return o;
        }
        public void Unload(bool unloadAllLoadedObjects) {
            if (unloadAllLoadedObjects) foreach (Object o in loaded.Values) if (o != null) DestroyImmediate(o);
            loaded.Clear();
            entries.Clear();
            destroyed = true;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation {
        readonly byte[] data;
        public AssetBundle assetBundle { get; private set; }
        internal AssetBundleCreateRequest(byte[] data) { this.data = data; }
        internal override void Tick() { assetBundle = AssetBundle.LoadFromMemory(data); base.Tick(); }
    }
    public class ResourceRequest : AsyncOperation {
        readonly string path; readonly Type type;
        public Object asset { get; private set; }
        internal ResourceRequest(string path, Type type) { this.path = path; this.type = type; }
        internal override void Tick() { asset = Resources.Load(path, type); base.Tick(); }
    }

    /// <summary>Loads assets from files under Application.dataPath + "/Resources/".</summary>
    public static class Resources {
        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type) {
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(Path.GetFileName(path), StringComparison.OrdinalIgnoreCase));
            return file == null ? null : AssetFactory.Make(type, Path.GetFileName(file), File.ReadAllBytes(file));
        }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest(path, typeof(T)); }
        /// <summary>
        /// A GameObject is skipped silently in this stub, where Unity refuses it with an error; any
        /// other asset is only marked destroyed.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { if (assetToUnload != null && !(assetToUnload is GameObject)) assetToUnload.destroyed = true; }
        /// <summary>
        /// Frees nothing and returns a new operation, whereas Unity unloads the assets that nothing
        /// references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class Renderer : Component {
        Material[] shared = new Material[0];
        bool ownCopies;
        public Material[] sharedMaterials { get { return shared; } set { shared = value ?? new Material[0]; ownCopies = false; } }
        public Material sharedMaterial { get { return shared.FirstOrDefault(); } set { sharedMaterials = new[] { value }; } }
        /// <summary>Reading gives this renderer its own copies of its materials, once.</summary>
        public Material[] materials {
            get { if (!ownCopies) { shared = shared.Select(m => m == null ? null : new Material(m)).ToArray(); ownCopies = true; } return shared; }
            set { shared = value; ownCopies = true; }
        }
        public Material material { get { return materials.FirstOrDefault(); } set { materials = new[] { value }; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer {
        /// <summary>
        /// Only names the mesh after this object when the mesh has no name; Unity fills the mesh
        /// with the current skinned shape.
        /// </summary>
        public void BakeMesh(Mesh mesh) { mesh.name = mesh.name ?? gameObject.name; }
    }
    public class MeshFilter : Component { public Mesh mesh; }
    public class ParticleSystemRenderer : Renderer { }
    public class ParticleSystem : Component {
        public float time;
        public bool isStopped;
    }
    public class Camera : Behaviour { public float fieldOfView = 60f; }
    public class GUITexture : Behaviour { }

    public class AudioSource : Behaviour {
        float startTime;
        bool playing;
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        /// <summary>True from Play until Stop, or until the clip's length has passed when it is known.</summary>
        public bool isPlaying {
            // A clip that AssetFactory makes keeps length 0, so for it isPlaying stays true until
            // Stop, whereas Unity turns it false once a non-looping clip ends.
            get { return playing && (loop || clip == null || clip.length <= 0 || Time.time - startTime < clip.length); }
        }
        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>The host's part: what makes the named scene's objects.</summary>
        public static void RegisterBuilder(string sceneName, Action build) { builders[sceneName] = build; }

        /// <summary>
        /// Swaps the scene at once, within this call; Unity's LoadScene finishes the load in the
        /// next frame.
        /// </summary>
        public static void LoadScene(string sceneName) { Activate(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return new SceneLoad(sceneName); }

        internal static void Activate(string sceneName) {
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) Object.DestroyImmediate(go);
            Action build;
            if (builders.TryGetValue(sceneName, out build)) build();
        }

        class SceneLoad : AsyncOperation {
            readonly string scene;
            public SceneLoad(string scene) { this.scene = scene; }
            /// <summary>Progress climbs to 0.9, then waits for allowSceneActivation.</summary>
            internal override void Tick() {
                if (progress < 0.9f) { progress = Math.Min(0.9f, progress + 0.3f); return; }
                if (!allowSceneActivation) return;
                Activate(scene);
                base.Tick();
            }
        }
    }
}
