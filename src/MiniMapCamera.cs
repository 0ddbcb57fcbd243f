/*
 * Hides the minimap render object when the newly active scene's name is in unavialibleScenes, and
 * shows it for any other scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniMapCamera : MonoBehaviour
{
    public GameObject minimapRenderObject;
    public string[] unavialibleScenes;
    public static MiniMapCamera instance;

	void Start ()
    {
        instance = this;
        // Subscribed once in Start and never removed.
        SceneManager.activeSceneChanged += (prev, current) => {
            foreach(var sceneName in unavialibleScenes)
            {
                if(current.name == sceneName)
                {
                    minimapRenderObject.SetActive(false);
                    return;
                }
            }
            minimapRenderObject.SetActive(true);
        };
	}
}
