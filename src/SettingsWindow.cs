/*
 * An in-game settings panel with close, home and restart buttons wired in Start, plus a barrage
 * toggle whose visibility other code sets.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MConfig;

public class SettingsWindow : UIWindowBase
{
    public MButton btnClose, btnHome, btnRestart;
    public Toggle toggleBarrage;

    private void Start()
    {
        btnClose.onSingleClickCallback += OnCloseClick;
        btnHome.onSingleClickCallback += GoHome;
        btnRestart.onSingleClickCallback += Restart;
    }

    public override void OnOpen(params object[] objs)
    {

    }

    public void Close()
    {
        UIMixedManager.CloseUIWindow(this);
    }

    void OnCloseClick(GameObject go)
    {
        UIMixedManager.CloseUIWindow(this);
    }

    void Restart(GameObject go)
    {
        // Closes first, then has the open MainWindow restart the run.
        UIMixedManager.CloseUIWindow(this);
        UIMixedManager.GetUI<MainWindow>().Restart();
    }

    void GoHome(GameObject go)
    {
        // Going home loads dungeon 1, returns every object in the gold pool and raises
        // ResetEquipment; this window is not closed here.
        MSceneManager.instance.EnterDungeon(1);
        PoolManager.Pools["gold"].DespawnAll();
        EventManager.CallEvent(EventID.ResetEquipment);
    }

    public void SetToggleBarrageActive(bool active)
    {
        toggleBarrage.gameObject.SetActive(active);
    }
}
