// Engine stand-in: Resources, assets and scenes. Data (text, JSON, bytes) is read from
// <dataPath>/Resources; art (Sprite, Texture, AudioClip, Material ...) is a blank placeholder (a texture
// of its PNG file's size); a prefab is a JSON description of its objects and components (Prefab.cs).
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
    }

    public static class Resources
    {
        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        /// <summary>The file under Resources for a path given without extension, or null.</summary>
        internal static string FindFile(string path)
        {
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name)
                ?? (File.Exists(full) ? full : null);
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            if (typeof(TextAsset).IsAssignableFrom(type))
            {
                var file = FindFile(path);
                return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                var file = FindFile(path);
                if (file != null && file.EndsWith(".json")) return Prefab.Build(File.ReadAllText(file), Path.GetFileName(path));
                if (file != null && type == typeof(Object)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
                return null;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = Load(path, typeof(GameObject)) as GameObject;
                return go == null ? null : go.GetComponent(type);
            }
            // Art: a blank placeholder of the asked type; a texture takes the size of its PNG file, when there is one.
            var art = (Object)Activator.CreateInstance(type, true);
            art.name = Path.GetFileName(path);
            var png = art is Texture ? FindFile(path) : null;
            if (png != null && png.EndsWith(".png"))
            {
                byte[] head = File.ReadAllBytes(png);
                ((Texture)art).width = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
                ((Texture)art).height = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
            }
            return art;
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "StartUp", buildIndex = 0 };
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityEngine.Events.UnityAction<Scene> sceneUnloaded;
        public static event UnityEngine.Events.UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() { return active; }

        /// <summary>Keeps the scene's name as the active one; the stand-in has no scene files to load.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var old = active;
            active = new Scene { name = sceneName, buildIndex = old.buildIndex + 1 };
            sceneUnloaded?.Invoke(old);
            activeSceneChanged?.Invoke(old, active);
            sceneLoaded?.Invoke(active, mode);
        }
    }
}
