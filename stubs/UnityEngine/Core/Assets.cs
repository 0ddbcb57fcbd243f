// Stand-in for the Unity engine: Resources (Resources/<path>.json|.txt|.bytes under
// EngineLoop.ResourcesRoot as a TextAsset, blank placeholders for the rest, a .json at a prefab's path
// listing parts of that prefab), AssetBundle (blank placeholders), the async requests (done at once)
// and the asset types themselves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] s_Extensions = { ".json", ".txt", ".bytes" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        // Without a type only a file is found: a path with no file gives null.
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached != null) return cached;
            Object result = null;
            string layout = null;
            foreach (string ext in s_Extensions)
            {
                string file = Path.Combine(EngineLoop.ResourcesRoot, path + ext);
                if (!File.Exists(file)) continue;
                if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) result = new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path));
                else if (ext == ".json") layout = file;
                break;
            }
            if (result == null && systemTypeInstance != typeof(Object))
                result = Placeholders.MakeAsset(systemTypeInstance, Path.GetFileName(path), layout != null ? File.ReadAllText(layout) : null);
            if (result != null) s_Cache[key] = result;
            return result;
        }

        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest(Load(path)); }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in new List<KeyValuePair<string, Object>>(s_Cache))
                if (ReferenceEquals(pair.Value, assetToUnload)) s_Cache.Remove(pair.Key);
        }

        internal static void ClearCache() { s_Cache.Clear(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }
        TextAsset() : this(new byte[0], "") { }

        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public override string ToString() { return text; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        readonly Object m_Asset;
        internal ResourceRequest(Object asset) { m_Asset = asset; }
        public Object asset { get { return m_Asset; } }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        readonly AssetBundle m_Bundle;
        internal AssetBundleCreateRequest(AssetBundle bundle) { m_Bundle = bundle; }
        public AssetBundle assetBundle { get { return m_Bundle; } }
    }

    // Every bundle is blank: LoadAsset gives a placeholder named after the asset (a Texture2D for an
    // untyped .png/.jpg, as in Unity; a prefab placeholder for other untyped names), with the parts
    // that Resources/<bundle>/<asset name>.json lists, as for a prefab under Resources.
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

        public static AssetBundle LoadFromFile(string path) { return new AssetBundle { name = Path.GetFileName(path) }; }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(LoadFromFile(path)); }

        public Object LoadAsset(string name)
        {
            string ext = Path.GetExtension(name).ToLowerInvariant();
            return LoadAsset(name, ext == ".png" || ext == ".jpg" ? typeof(Texture2D) : typeof(GameObject));
        }

        public Object LoadAsset(string name, Type type)
        {
            string key = type.FullName + ":" + name;
            Object o;
            if (!m_Assets.TryGetValue(key, out o))
            {
                string asset = Path.GetFileNameWithoutExtension(name);
                string layout = Path.Combine(EngineLoop.ResourcesRoot, this.name, asset + ".json");
                m_Assets[key] = o = Placeholders.MakeAsset(type, asset, File.Exists(layout) ? File.ReadAllText(layout) : null);
            }
            return o;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in m_Assets.Values) DestroyImmediate(o);
            m_Assets.Clear();
            m_Destroyed = true;
        }
    }

    public sealed class Sprite : Object { }
    public class Texture : Object { }
    public sealed class Texture2D : Texture { }
    public sealed class AudioClip : Object { }
    public class Material : Object { }
    public class Motion : Object { }
    public sealed class AnimationClip : Motion { }
    public class AnimationCurve { }
    public class ScriptableObject : Object { }

    public sealed class Font : Object
    {
        public Material material { get; set; } = new Material();
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
    }

    public class RuntimeAnimatorController : Object { }

    // Keeps the clip pairs: each clip of the base controller starts paired with null (a blank controller
    // has no clips); ApplyOverrides changes the pairs whose original clip is in the list.
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly List<KeyValuePair<AnimationClip, AnimationClip>> m_Overrides = new List<KeyValuePair<AnimationClip, AnimationClip>>();

        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            AnimatorOverrideController baseOverride = controller as AnimatorOverrideController;
            if (baseOverride != null)
                foreach (var pair in baseOverride.m_Overrides)
                    m_Overrides.Add(new KeyValuePair<AnimationClip, AnimationClip>(pair.Key, null));
        }

        public int overridesCount { get { return m_Overrides.Count; } }

        public void GetOverrides(List<KeyValuePair<AnimationClip, AnimationClip>> overrides)
        {
            overrides.Clear();
            overrides.AddRange(m_Overrides);
        }

        public void ApplyOverrides(IList<KeyValuePair<AnimationClip, AnimationClip>> overrides)
        {
            foreach (var pair in overrides)
            {
                int i = m_Overrides.FindIndex(p => ReferenceEquals(p.Key, pair.Key));
                if (i >= 0) m_Overrides[i] = pair;
            }
        }
    }

    // The copy-to-clipboard idiom; there is no clipboard here, so Copy keeps nothing.
    public class TextEditor
    {
        public string text { get; set; }
        public void SelectAll() { }
        public void Copy() { }
    }
}
