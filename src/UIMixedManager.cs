using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the windows that are open, in the order they were opened, so the last one of a layer can
/// be found.
/// </summary>
public class UILayerManager
{
    public List<UIWindowBase> openWindows = new List<UIWindowBase>();

    /// <summary>
    /// The GameObject of the last opened window of the given type that is still open and active,
    /// or null when there is none.
    /// </summary>
    public GameObject GetActiveLasWindow(UIType type)
    {
        for (int i = openWindows.Count - 1; i >= 0; i--)
        {
            UIWindowBase window = openWindows[i];
            if (window != null && window.m_UIType == type && window.gameObject.activeSelf)
            {
                return window.gameObject;
            }
        }
        return null;
    }
}

/// <summary>
/// 界面管理器
/// Windows are loaded by class name from Resources/UI/, one instance per name, placed under the UI
/// root. Closing hides a window and keeps it for the next open; DestroyUI removes it.
/// </summary>
public static class UIMixedManager
{
    const string UIPath = "UI/";

    public static GameObject s_UIManagerGo;
    public static Camera s_UIcamera;
    public static UILayerManager s_UILayerManager;

    /// <summary>
    /// Every loaded window (open or closed) by name.
    /// </summary>
    static Dictionary<string, UIWindowBase> s_windows = new Dictionary<string, UIWindowBase>();

    /// <summary>
    /// Creates the UI root (a Canvas that survives scene loads) and the UI camera. A second call
    /// while the root exists does nothing.
    /// </summary>
    public static void Init()
    {
        if (s_UIManagerGo != null)
        {
            return;
        }

        s_UIManagerGo = new GameObject("UIManager");
        s_UIManagerGo.AddComponent<Canvas>();
        Object.DontDestroyOnLoad(s_UIManagerGo);

        GameObject cameraGo = new GameObject("UICamera");
        cameraGo.transform.SetParent(s_UIManagerGo.transform);
        s_UIcamera = cameraGo.AddComponent<Camera>();

        s_UILayerManager = new UILayerManager();
        s_windows.Clear();
    }

    public static T OpenUIWindow<T>(UICallBack callback = null, params object[] args) where T : UIWindowBase
    {
        return OpenUIWindow(typeof(T).Name, callback, args) as T;
    }

    /// <summary>
    /// Loads the window on its first open (then Init → OnInit), shows it, calls OnOpen(args) and
    /// then the callback. Opening a window that is already open runs OnOpen and the callback again.
    /// </summary>
    public static UIWindowBase OpenUIWindow(string name, UICallBack callback, params object[] args)
    {
        UIWindowBase window = GetWindow(name);
        if (window == null)
        {
            window = LoadWindow(name);
            window.Init();
        }

        window.gameObject.SetActive(true);
        s_UILayerManager.openWindows.Remove(window);
        s_UILayerManager.openWindows.Add(window);

        window.OnOpen(args);
        if (callback != null)
        {
            callback(window, args);
        }
        return window;
    }

    public static void CloseUIWindow<T>(bool playAnim = true) where T : UIWindowBase
    {
        CloseUIWindow(GetUI<T>(), playAnim);
    }

    /// <summary>
    /// Runs OnClose and hides the window. A window that is not open is left as it is. There are no
    /// window animations, so playAnim changes nothing.
    /// </summary>
    public static void CloseUIWindow(UIWindowBase window, bool playAnim = true)
    {
        if (window == null || !s_UILayerManager.openWindows.Contains(window))
        {
            return;
        }

        s_UILayerManager.openWindows.Remove(window);
        window.OnClose();
        window.gameObject.SetActive(false);
    }

    public static void CloseAllUI(bool playAnim)
    {
        List<UIWindowBase> windows = new List<UIWindowBase>(s_UILayerManager.openWindows);
        for (int i = windows.Count - 1; i >= 0; i--)
        {
            CloseUIWindow(windows[i], playAnim);
        }
    }

    /// <summary>
    /// Runs DestroyUI (OnUIDestroy) and destroys the window; the next open loads a new one.
    /// </summary>
    public static void DestroyUI(UIWindowBase window)
    {
        if (window == null)
        {
            return;
        }

        s_UILayerManager.openWindows.Remove(window);
        UIWindowBase cached;
        if (s_windows.TryGetValue(window.UIName, out cached) && cached == window)
        {
            s_windows.Remove(window.UIName);
        }
        window.DestroyUI();
        Object.Destroy(window.gameObject);
    }

    /// <summary>
    /// The loaded window of type T (open or closed), or null when it is not loaded.
    /// </summary>
    public static T GetUI<T>() where T : UIWindowBase
    {
        return GetWindow(typeof(T).Name) as T;
    }

    /// <summary>
    /// Shows a loaded window again without OnOpen and returns it; returns null when the window is
    /// not loaded.
    /// </summary>
    public static UIWindowBase ShowUI(string name)
    {
        UIWindowBase window = GetWindow(name);
        if (window == null)
        {
            return null;
        }

        window.gameObject.SetActive(true);
        s_UILayerManager.openWindows.Remove(window);
        s_UILayerManager.openWindows.Add(window);
        return window;
    }

    static UIWindowBase GetWindow(string name)
    {
        UIWindowBase window;
        if (s_windows.TryGetValue(name, out window))
        {
            // A window destroyed from outside (its GameObject) compares equal to null.
            if (window != null)
            {
                return window;
            }
            s_windows.Remove(name);
        }
        return null;
    }

    static UIWindowBase LoadWindow(string name)
    {
        GameObject prefab = Resources.Load<GameObject>(UIPath + name);
        GameObject go = Object.Instantiate(prefab, s_UIManagerGo.transform);
        go.name = name;

        UIWindowBase window = go.GetComponent<UIWindowBase>();
        window.UIName = name;
        s_windows[name] = window;
        return window;
    }
}
