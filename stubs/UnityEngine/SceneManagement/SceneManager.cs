// Stand-in for the Unity engine: UnityEngine.SceneManagement. As in Unity the load happens on the next
// frame: at the end of the current EngineLoop.Step (or of the next one when called between frames) the
// objects that are not DontDestroyOnLoad are destroyed, the scene becomes active and sceneLoaded
// (host/ builds the scene's objects there) and activeSceneChanged are raised. Scene names by build
// index come from SceneManager.BuildScenes.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; private set; }
        public int buildIndex { get; private set; }
    }

    public static class SceneManager
    {
        // The scene list of the build, by build index; host/ fills it.
        public static readonly List<string> BuildScenes = new List<string>();

        static Scene s_Active = new Scene("", -1);
        static readonly List<Scene> s_Pending = new List<Scene>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(string sceneName)
        {
            s_Pending.Add(new Scene(sceneName, BuildScenes.IndexOf(sceneName)));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            string name = sceneBuildIndex >= 0 && sceneBuildIndex < BuildScenes.Count ? BuildScenes[sceneBuildIndex] : "";
            s_Pending.Add(new Scene(name, sceneBuildIndex));
        }

        // Called by EngineLoop.Step at the end of the frame.
        internal static void LoadPending()
        {
            while (s_Pending.Count > 0)
            {
                Scene next = s_Pending[0];
                s_Pending.RemoveAt(0);
                Load(next);
            }
        }

        static void Load(Scene scene)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.transform.parent == null && !go.m_Persistent) Object.DestroyImmediate(go);
            Scene previous = s_Active;
            s_Active = scene;
            // As in Unity, an exception in a handler is logged and the frame goes on.
            try { if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single); }
            catch (System.Exception e) { Debug.LogException(e); }
            try { if (activeSceneChanged != null) activeSceneChanged(previous, scene); }
            catch (System.Exception e) { Debug.LogException(e); }
        }

        internal static void ResetScenes()
        {
            s_Active = new Scene("", -1);
            s_Pending.Clear();
        }
    }
}
