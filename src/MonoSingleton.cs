/*
 * Gives each manager type one shared instance on the scene object named Managers, reusing an
 * existing component or adding one on first access, then caching it.
 */
using UnityEngine;

public class MonoSingleton<T> : MMonoBehaviour where T : MMonoBehaviour {
    /// <summary>
    /// Requires a GameObject named Managers; otherwise GameObject.Find returns null and the next
    /// call throws.
    /// </summary>
    public static T instance {
        get {
            if (_instance == null) {
                var go = GameObject.Find("Managers");
                var owner = go.GetComponent<T>();
                if (owner == null) {
                    _instance = go.AddComponent<T>();
                }
                else {
                    _instance = owner;
                }
            }
            return _instance;
        }
    }
    private static T _instance;
}
