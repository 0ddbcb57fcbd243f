/*
 * Loads Unity assets either from Resources or from AssetBundle files under the streaming assets
 * folder. Loaded items are kept in static dictionaries shared by every call. Synchronous bundle
 * loads build a file name from an id or prefix, then open or reuse the bundle in dicBundle. They
 * load the asset and remember it in dicBundleObject, so repeated requests skip both steps.
 * Asynchronous loads run as coroutines on the singleton instance, reporting progress through a
 * LoadState each frame and the result once done. The unload methods remove entries from these
 * caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class ResourceManager : MonoSingleton<ResourceManager>
{
    /// <summary>
    /// Resources加载的缓存
    /// </summary>
    private static Dictionary<string, Object> dicResource = new Dictionary<string, Object>();
    /// <summary>
    /// 热加载Asset缓存
    /// </summary>
    private static Dictionary<string, AssetBundle> dicBundle = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Two-level cache of loaded bundle assets: the outer key is a bundle name and the inner key is
    /// the asset key each loader builds.
    /// </summary>
    private static Dictionary<string, Dictionary<string, Object>> dicBundleObject = new Dictionary<string, Dictionary<string, Object>>();

    /// <summary>
    /// Called with progress and a null object while loading, then once with the finished state and
    /// the result.
    /// </summary>
    public delegate void LoadCallBack(LoadState loadState, Object obj);
    public delegate void AssetBundleLoadCallBack(LoadState loadState, AssetBundle obj);

    #region 工具类
    public const string sAssetbundleSourcePath = "Assets/AssetbundleSource/";
    private static StringBuilder pathBuilder = new StringBuilder(200);
    /// <summary>
    /// Scratch builder for file names, shared by all the static loaders. Each loader resets Length
    /// to 0 and takes ToString before passing the name on, so the next call can reuse it.
    /// </summary>
    private static StringBuilder fileBuilder = new StringBuilder(50);
    private static StringBuilder bundleBuilder = new StringBuilder(300);

    public const string stringPrefab = "prefab";
    #endregion


    #region Resources加载-----------

    /// <summary>
    /// Unloads and forgets an asset only if it is cached in dicResource; an unknown path does
    /// nothing.
    /// </summary>
    public void Unload(string path)
    {
        if (dicResource.ContainsKey(path))
        {
            Resources.UnloadAsset(dicResource[path]);
            dicResource.Remove(path);
        }
    }

    public void Unload(Object obj)
    {
        // The break right after Remove is required, because continuing a foreach over a modified
        // dictionary throws. Only the first entry holding obj is removed.
        foreach (KeyValuePair<string, Object> kv in dicResource)
        {
            if (kv.Value == obj)
            {
                Resources.UnloadAsset(kv.Value);
                dicResource.Remove(kv.Key);
                break;
            }
        }
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="path">资源路径</param>
    /// <returns>资源</returns>
    public Object LoadResource(string path)
    {
        // A cache hit returns the stored object. Otherwise the result of Resources.Load is
        // returned without being added to dicResource.
        if (dicResource.ContainsKey(path))
            return dicResource[path];
        return Resources.Load(path);
    }

    public void LoadResourceAsync(string path, LoadCallBack callback)
    {
        StartCoroutine(MonoLoadByResourcesAsync(path, callback));
    }

    /// <summary>
    /// Polls once per frame, reusing one LoadState for the whole load. callback may be null, and
    /// each call before completion gets a null object.
    /// </summary>
    public IEnumerator MonoLoadByResourcesAsync(string path, LoadCallBack callback)
    {
        ResourceRequest status = Resources.LoadAsync(path);
        LoadState loadState = new LoadState();
        while (!status.isDone)
        {
            loadState.UpdateProgress(status);
            if (callback != null)
            {
                callback(loadState, null);
            }
            yield return 0;
        }
        loadState.UpdateProgress(status);
        if (callback != null)
        {
            callback(loadState, status.asset);
        }
    }

    #endregion

    #region AssetBundle-----
    /// <summary>
    /// 工具方法
    /// 加载情况
    /// </summary>
    /// <param name="directory"></param>
    /// <param name="pngId"></param>
    /// <returns></returns>
    public static Object LoadPngFromBundle(string bundleName, int pngId, string directory = null)
    {
        // Example: pngId 12 gives "12.png", which the Type overload loads as a Sprite.
        fileBuilder.Length = 0;
        fileBuilder.AppendFormat("{0}.png", pngId);
        return LoadFileFromBundle(bundleName, fileBuilder.ToString(), typeof(Sprite), directory);
    }

    public static Object LoadPngFromBundle(string bundleName, string prefix, int prefabId, string directory = null)
    {
        fileBuilder.Length = 0;
        fileBuilder.AppendFormat("{0}{1}.png", prefix, prefabId);
        return LoadFileFromBundle(bundleName, fileBuilder.ToString(), typeof(Sprite), directory);
    }

    public static Object LoadPngFromBundle(string bundleName, string prefix, int prefabType, int prefabId, string directory = null)
    {
        fileBuilder.Length = 0;
        fileBuilder.AppendFormat("{0}_{1}_{2}.png", prefix, prefabType, prefabId);
        return LoadFileFromBundle(bundleName, fileBuilder.ToString(), typeof(Sprite), directory);
    }

    public static Object LoadPrefabFromBundle(string bundleName, int prefabId, string directory = null)
    {
        fileBuilder.Length = 0;
        fileBuilder.AppendFormat("{0}.prefab", prefabId);
        // With three string arguments, C# picks the file/directory overload over the name/type
        // one, because it needs no default parameter.
        return LoadFileFromBundle(bundleName, fileBuilder.ToString(), directory);
    }

    public static Object LoadPrefabFromBundle(string bundleName, string prefix, int prefabId, string directory = null)
    {
        fileBuilder.Length = 0;
        fileBuilder.AppendFormat("{0}{1}.prefab", prefix, prefabId);
        return LoadFileFromBundle(bundleName, fileBuilder.ToString(), directory);
    }

    public static Object LoadPrefabFromBundle(string bundleName, string prefix, int prefabType, int prefabId, string directory = null)
    {
        fileBuilder.Length = 0;
        fileBuilder.AppendFormat("{0}_{1}_{2}.prefab", prefix, prefabType, prefabId);
        return LoadFileFromBundle(bundleName, fileBuilder.ToString(), directory);
    }

    public static Object LoadFileFromBundle(string bundleName, string name, string type, string directory = null)
    {
        fileBuilder.Length = 0;
        fileBuilder.AppendFormat("{0}.{1}", name, type);
        return LoadFileFromBundle(bundleName, fileBuilder.ToString(), directory);
    }

    public static Object LoadFileFromBundle(string bundleName, int id, string type, string directory = null)
    {
        fileBuilder.Length = 0;
        fileBuilder.AppendFormat("{0}.{1}", id, type);
        return LoadFileFromBundle(bundleName, fileBuilder.ToString(), directory);
    }

    /// <summary>
    /// 加载单个资源文件
    /// </summary>
    /// <param name="directory">AssetBundle目录，为空加载根目录下的文件</param>
    /// <param name="file">文件名</param>
    /// <returns></returns>
    public static Object LoadFileFromBundle(string bundleName, string file, string directory = null)
    {
        // Example: directory "icons" and file "12.png" give key "icons/12.png" under bundleName.
        // Without a directory, the key is just the file name.
        string key = directory == null ? file : directory + "/" + file;
        //如果包中存在资源，直接返回
        if (dicBundleObject.ContainsKey(bundleName) && dicBundleObject[bundleName].ContainsKey(key))
        {
            return dicBundleObject[bundleName][key];
        }

        bundleBuilder.Length = 0;
        AssetBundle bundle;
        if (directory == null)
        {
            // The bundle is cached under bundleName. That names the same file as an async load of
            // bundleName, so both share one dicBundle entry.
            bundleBuilder.AppendFormat("{0}/{1}", Application.streamingAssetsPath, bundleName);
            bundle = LoadBundle(bundleName, bundleBuilder.ToString());
        }
        else
        {
            // With a directory, the file is streamingAssetsPath/bundleName/directory and is cached
            // in dicBundle under that full path.
            bundleBuilder.AppendFormat("{0}/{1}/{2}", Application.streamingAssetsPath, bundleName, directory);
            string path = bundleBuilder.ToString();
            // Example: bundle "ui" with directory "icons" opens streamingAssetsPath/ui/icons.
            bundle = LoadBundle(path, path);
        }

        // Whatever LoadAsset returns, null included, is cached, so later calls return it without
        // touching the bundle again.
        Object obj = bundle.LoadAsset(file);

        AddBundleObject(bundleName, key, obj);
        return obj;
    }

    public static Object LoadFileFromBundle(string bundleName, string file, Type type, string directory = null)
    {
        string key = directory == null ? file : directory + "/" + file;
        //如果包中存在资源，直接返回
        if (dicBundleObject.ContainsKey(bundleName) && dicBundleObject[bundleName].ContainsKey(key))
        {
            return dicBundleObject[bundleName][key];
        }

        bundleBuilder.Length = 0;
        AssetBundle bundle;
        if (directory == null)
        {
            bundleBuilder.AppendFormat("{0}/{1}", Application.streamingAssetsPath, bundleName);
            bundle = LoadBundle(bundleName, bundleBuilder.ToString());
        }
        else
        {
            // Like the untyped overload, this branch caches the bundle under its full path.
            bundleBuilder.AppendFormat("{0}/{1}/{2}", Application.streamingAssetsPath, bundleName, directory);
            string path = bundleBuilder.ToString();
            bundle = LoadBundle(path, path);
        }

        // The asset is looked up by name and type, which is how the png loaders get a Sprite. The
        // cache key ignores the type, so whichever overload loads a key first decides what later
        // calls receive.
        Object obj = bundle.LoadAsset(file, type);

        AddBundleObject(bundleName, key, obj);
        return obj;
    }

    public static AssetBundle LoadBundle(string bundleName, string path)
    {
        if (dicBundle.ContainsKey(bundleName))
        {
            return dicBundle[bundleName];
        }
        // The bundle is loaded synchronously and cached before returning, so later calls with the
        // same key reuse the open bundle.
        AssetBundle bundle = AssetBundle.LoadFromFile(path);
        dicBundle[bundleName] = bundle;
        return bundle;
    }

    /// <summary>
    /// 添加Bundle缓存
    /// </summary>
    public static void AddBundleObject(string bundleName, string name, Object obj)
    {
        if (!dicBundleObject.ContainsKey(bundleName))
        {
            dicBundleObject.Add(bundleName, new Dictionary<string, Object>());
        }
        dicBundleObject[bundleName][name] = obj;
    }



    public static void LoadFromBundleAsync(string path, LoadCallBack callback)
    {
        // path must contain a '/'; with none, LastIndexOf gives -1 and Substring(0, -1) throws.
        // Example: "ui/icons/12.png" gives bundle "ui/icons" and name "12.png".
        int index = path.LastIndexOf('/');
        string bundleName = path.Substring(0, index);
        string name = path.Substring(index + 1);
        if (dicBundleObject.ContainsKey(bundleName) && dicBundleObject[bundleName].ContainsKey(name))
        {
            Object obj = dicBundleObject[bundleName][name];
            callback(LoadState.CompleteState, obj);
        }
        else
        {
            // Progress frames are skipped; the inner callback always reports CompleteState.
            LoadBundleAsync(bundleName, delegate (LoadState state, AssetBundle bundle)
            {
                // Progress calls carry no bundle yet, so only the finished call loads the asset.
                if (!state.isDone)
                    return;
                Object obj = bundle.LoadAsset(name);
                AddBundleObject(bundleName, name, obj);
                callback(LoadState.CompleteState, obj);
            });
        }
    }

    public static void LoadBundleAsync(string path, AssetBundleLoadCallBack callback)
    {
        MonoSingleton<ResourceManager>.instance.LoadBundleAsync1(path, callback);
    }

    void LoadBundleAsync1(string path, AssetBundleLoadCallBack callback)
    {
        // A cached bundle is handed back synchronously. Otherwise progress reports arrive each
        // frame, and the bundle is cached only once the load is done.
        if (dicBundle.ContainsKey(path))
        {
            callback(LoadState.CompleteState, dicBundle[path]);
        }
        else
        {
            StartCoroutine(MonoLoadByAssetsBundleAsync(path, delegate (LoadState state, AssetBundle bundle)
            {
                if (state.isDone)
                    dicBundle[path] = bundle;
                callback(state, bundle);
            }));
        }
    }

    public IEnumerator MonoLoadByAssetsBundleAsync(string path, AssetBundleLoadCallBack callback)
    {
        // The callback is called without a null check, so it must not be null. path is relative to
        // streamingAssetsPath.
        var status = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, path));
        LoadState loadState = new LoadState();
        while (!status.isDone)
        {
            loadState.UpdateProgress(status);
            callback(loadState, null);
            yield return 0;
        }
        if (status.assetBundle != null)
        {
            status.assetBundle.name = path;
        }
        loadState.UpdateProgress(status);
        callback(loadState, status.assetBundle);
    }


    public static void UnloadBundleObject(string path)
    {
        MonoSingleton<ResourceManager>.instance.UnloadBundleObject1(path);
    }

    void UnloadBundleObject1(string path)
    {
        // Only the text before the first '/' is used: "ui/12.png" forgets every object cached
        // under "ui". The assets themselves are not unloaded.
        string bundleName = path.Split('/')[0];
        string name = path.Substring(path.IndexOf('/') + 1);
        if (dicBundleObject.ContainsKey(bundleName))
        {
            dicBundleObject.Remove(bundleName);
        }
    }

    public static void UnloadBundle(string path, bool unloadAllLoadedObjects)
    {
        MonoSingleton<ResourceManager>.instance.UnloadBundle1(path, unloadAllLoadedObjects);
    }

    void UnloadBundle1(string path, bool unloadAllLoadedObjects)
    {
        if (dicBundle.ContainsKey(path))
        {
            // With true, the bundle's loaded objects are unloaded as well, so their cache entry
            // under the same key is dropped. With false, they stay cached.
            dicBundle[path].Unload(unloadAllLoadedObjects);
            if (unloadAllLoadedObjects)
            {
                dicBundleObject.Remove(path);
            }
            dicBundle.Remove(path);
        }
    }
    #endregion
}

/// <summary>
/// Progress snapshot passed to load callbacks; both UpdateProgress overloads copy isDone and
/// progress from a Unity request.
/// </summary>
public class LoadState
{
    public bool isDone;
    public float progress;

    private static LoadState completeState;
    /// <summary>
    /// One shared instance, created on first access with isDone true and progress 1, is used for
    /// results that need no waiting. Changing it would affect every later use.
    /// </summary>
    public static LoadState CompleteState
    {
        get
        {
            if (completeState == null)
            {
                completeState = new LoadState();
                completeState.isDone = true;
                completeState.progress = 1f;
            }
            return completeState;
        }
    }

    public void UpdateProgress(ResourceRequest resourceRequest)
    {
        isDone = resourceRequest.isDone;
        progress = resourceRequest.progress;
    }

    public void UpdateProgress(AssetBundleCreateRequest assetBundleCreateRequest)
    {
        isDone = assetBundleCreateRequest.isDone;
        progress = assetBundleCreateRequest.progress;
    }
}
