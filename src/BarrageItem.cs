/*
 * Pooled scrolling text line. On every enable it tweens its local x to the end position supplied
 * by BarrageItemWindow, then despawns itself into that window's pool. It also despawns on the
 * DetoryBarrageItem event and whenever the active scene changes to one not listed in
 * BarrageManager's avialibleScenes. The scene handler is removed when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PathologicalGames;

public class BarrageItem : UIWindowBase
{
    public float speed = 10f;
    private Text currentText;
    private UnityAction<Scene, Scene> sceneChanged;

    private void Awake()
    {
        currentText = GetComponent<Text>();
        currentText.color = Color.white;
        // Scene and event hooks are set once in Awake, so they persist across pool reuse; only the
        // flight restarts on each OnEnable.
        RegistSceneChange();

        RegisterEvent(EventID.DetoryBarrageItem, OnDestorySelf);
    }

    private void OnEnable()
    {
        FlyToScreenLeft();
    }

    /// <summary> 切换场景销毁自身 </summary>
    private void RegistSceneChange()
    {
        // Kept so that OnDestroyCallback removes it when the item itself is destroyed.
        sceneChanged =
            ((Scene prev, Scene current) =>
            {
                // Any listed scene name keeps the item alive; an unlisted scene despawns it.
                foreach (string scene in BarrageManager.instance.avialibleScenes)
                {
                    if (current.name == scene) return;
                }
                OnDestorySelf();
            });
        SceneManager.activeSceneChanged += sceneChanged;
    }

    protected override void OnDestroyCallback()
    {
        SceneManager.activeSceneChanged -= sceneChanged;
    }

    private void FlyToScreenLeft()
    {
        // speed is the tween duration in seconds, so a larger value gives a slower flight.
        LeanTween.moveLocalX(gameObject, BarrageItemWindow.instance.GetEndPosition().x,speed).setOnComplete(() =>
        {
            ///销毁自己
            OnDestorySelf();
        });
    }

    public void OnDestorySelf(params object[] args)
    {
        // An item that is already inactive is skipped, so a second request from the tween, the
        // event or a scene change does not despawn it twice.
        if(gameObject.activeSelf)
        {
            PoolManager.Pools[BarrageItemWindow.instance.stringBarrage].Despawn(transform);
            LeanTween.cancel(gameObject);
        }
    }

    public void SetText(string text)
    {
        currentText.text = text;
    }
}
