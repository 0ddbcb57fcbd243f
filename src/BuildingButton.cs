/*
 * Turns a press and release on this object's 2D collider into a building action. Each frame the
 * down, hold and up checks run in that order. A press that hits this object starts a hold timer,
 * and dragging off the object cancels it. A release before holdIntervalSeconds counts as a click
 * and calls OnClick, which opens the window chosen by butonType. Presses are dropped while a
 * Normal-layer window other than MainWindow is on top, and subclasses can replace OnClick.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BuildingButton : MMonoBehaviour
{
    public LayerMask hitLayer;
    public BuildingType butonType;

    [SerializeField]
    float holdSeconds;
    /// <summary>
    /// Set only when the current press began on this object; the hold and release checks do nothing
    /// while it is false.
    /// </summary>
    bool startHold = false;

    [Range(0.01f, 0.5f)]
    public float holdIntervalSeconds = 0.5f;

    private void Update()
    {
        // The order matters: on the press frame, the hold check also adds that frame's deltaTime
        // right after holdSeconds was zeroed.
        CheckMouseButtonDown();
        CheckMouseButtonHold();
        CheckMouseButtonUp();
    }

    void CheckMouseButtonDown()
    {
        if (!Input.GetMouseButtonDown(0))
            return;

        // Only the topmost Normal window is checked, so an open window other than MainWindow
        // swallows the press instead of letting it reach the building.
        GameObject lastWindow = UIMixedManager.s_UILayerManager.GetActiveLasWindow(UIType.Normal);
        if (lastWindow != null && lastWindow.name != "MainWindow")
        {
            startHold = false;
            return;
        }
        // A ray with zero direction tests just the world point under the cursor, and only
        // colliders on hitLayer count.
        RaycastHit2D hit = Physics2D.Raycast(MCamera.instance.ca.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, float.PositiveInfinity, (int)hitLayer);
        if (hit.collider != null && hit.collider.gameObject == gameObject)
        {
            startHold = true;
            holdSeconds = 0;
        }
    }

    void CheckMouseButtonHold()
    {
        if (!Input.GetMouseButton(0) || !startHold)
            return;

        RaycastHit2D hit = Physics2D.Raycast(MCamera.instance.ca.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, float.PositiveInfinity, (int)hitLayer);

        if (hit.collider != null && hit.collider.gameObject == gameObject)
        {
            holdSeconds += Time.deltaTime;
        }
        else
        {
            // Moving the cursor off the object ends the press, so a later release is not a click.
            holdSeconds = 0;
            startHold = false;
        }
    }

    void CheckMouseButtonUp()
    {
        if (!Input.GetMouseButtonUp(0) || !startHold)
            return;

        // For example, with holdIntervalSeconds 0.5, a release after 0.3 s clicks and a release
        // after 0.6 s does nothing.
        if (holdSeconds < holdIntervalSeconds)
        {
            OnClick();
        }
        startHold = false;
        holdSeconds = 0;
    }

    /// <summary>
    /// 建筑点击触发
    /// </summary>
    protected virtual void OnClick()
    {
        // The Costume and NPC task cases close MainWindow before opening their own window.
        switch (butonType)
        {
            case BuildingType.Forging:
                UIMixedManager.OpenUIWindow<SmithWindow>();
                break;
            case BuildingType.Storage:
                UIMixedManager.OpenUIWindow<StorageWindow>();
                break;
            case BuildingType.Costume:
                UIMixedManager.CloseUIWindow<MainWindow>(true);
                UIMixedManager.OpenUIWindow<CostumeWindow>();
                break;
            case BuildingType.BlackMarket:
                UIMixedManager.OpenUIWindow<BlackMarketWindow>();
                break;
            case BuildingType.NpcTask1:
                UIMixedManager.CloseUIWindow<MainWindow>(true);
                // The NPC cases read the task id from a TaskNpc on this same object and pass their
                // own fixed index, 0 to 3, ahead of it.
                TaskNpc footman = GetComponent<TaskNpc>();
                UIMixedManager.OpenUIWindow<TaskWindow>(null, 0, footman.task.taskId);
                break;
            case BuildingType.NpcTask2:
                UIMixedManager.CloseUIWindow<MainWindow>(true);
                TaskNpc mage = GetComponent<TaskNpc>();
                UIMixedManager.OpenUIWindow<TaskWindow>(null, 1, mage.task.taskId);
                break;
            case BuildingType.NpcTask3:
                UIMixedManager.CloseUIWindow<MainWindow>(true);
                TaskNpc archer = GetComponent<TaskNpc>();
                UIMixedManager.OpenUIWindow<TaskWindow>(null, 2, archer.task.taskId);
                break;
            case BuildingType.NpcTaskSpecial: //ExtraTask
                UIMixedManager.CloseUIWindow<MainWindow>(true);
                TaskNpc extraNpc = GetComponent<TaskNpc>();
                UIMixedManager.OpenUIWindow<TaskWindow>(null, 3, extraNpc.task.taskId);
                break;
            case BuildingType.MailBox:
                Debug.LogWarning("MailBox功能未实现");
                break;
            case BuildingType.Ranking:
                UIMixedManager.OpenUIWindow<RankingWindow>();
                break;
        }
    }
}
