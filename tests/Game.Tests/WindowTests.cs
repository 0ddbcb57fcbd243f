/*
 * Checks one window's lifecycle through UIMixedManager after the engine loop, config, data and
 * manager are set up. A second open reuses the same instance and shows the new arguments. The
 * refuse button hides the window but keeps it registered, and destroying it removes it, so the
 * next open builds a fresh instance.
 */
using System;
using System.Reflection;
using MConfig;
using UnityEngine;
using Xunit;

public class WindowTests
{
    [Fact]
    public void WindowInitsOnceOpensWithItsArgsAndClosesAndDestroysThroughItsHooks()
    {
        EngineLoop.Reset();
        TestSetup.LoadConfig();
        DataMgr.InitData();
        UIMixedManager.Init();

        // The last two arguments set the dungeon type and difficulty that textLevel shows.
        TeamRequestWindow window = UIMixedManager.OpenUIWindow<TeamRequestWindow>(null, 7, (int)DungeonType.Mul, 3);
        Assert.Equal("难度3副本", window.textLevel.text);
        Assert.Same(window, UIMixedManager.OpenUIWindow<TeamRequestWindow>(null, 7, (int)DungeonType.RankMul, 5));
        Assert.Equal("秘境难度5副本", window.textLevel.text);
        Assert.Same(window, UIMixedManager.GetUI<TeamRequestWindow>());

        // OnInit hooked the refuse button once, though the window was opened twice.
        FieldInfo onClickUp = typeof(MButton).GetField("onClickUp", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Single(((Delegate)onClickUp.GetValue(window.btnRefuse)).GetInvocationList());

        // Refusing closes the window: OnClose clears its texts and it is hidden, kept for reopening.
        window.btnRefuse.OnPointerUp(null);
        Assert.Equal(string.Empty, window.textTitle.text);
        Assert.False(window.gameObject.activeSelf);
        Assert.Same(window, UIMixedManager.GetUI<TeamRequestWindow>());

        UIMixedManager.DestroyUI(window);
        // After the loop step, Unity's overloaded == treats the destroyed window as null even
        // though the C# reference is still set.
        EngineLoop.Step(0.02f);
        Assert.True(window == null);
        Assert.Null(UIMixedManager.GetUI<TeamRequestWindow>());
        Assert.NotSame(window, UIMixedManager.OpenUIWindow<TeamRequestWindow>(null, 7, (int)DungeonType.Mul, 1));
    }
}
