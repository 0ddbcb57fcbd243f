using System;
using System.Collections;
using System.Diagnostics;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using MConfig;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The jobs from the start (ref/jobs.md C 1-6), as a user runs them: the server stand-in on
/// 127.0.0.1:6001, the start scene built by host/, and the lines host/ reads typed in.
/// </summary>
public class StartTests : IDisposable
{
    const float Frame = Host.Program.FrameTime;

    public StartTests()
    {
        EngineLoop.Reset();
        // Another run's server may hold the port for a moment.
        var clock = Stopwatch.StartNew();
        while (true)
        {
            try
            {
                GameServer.Program.Start(6001);
                break;
            }
            catch (SocketException) when (clock.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(100);
            }
        }
        Launch();
    }

    // host/'s start as in a new process: the config tables an earlier start in this process
    // registered (a static registry that throws on a second registration) are forgotten first.
    static void Launch()
    {
        var tables = (IDictionary)typeof(ConfigBase).GetField("_dic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        tables.Clear();
        Host.Program.Start();
    }

    public void Dispose()
    {
        MTcpManager.instance.Dispose();
        GameServer.Program.Stop();
        Host.Scenes.Quit();
        EngineLoop.Reset();
    }

    // The start again, against the same server (a new run of host/).
    static void Restart()
    {
        MTcpManager.instance.Dispose();
        EngineLoop.Reset();
        Launch();
    }

    // Each line as host/ runs it: the command, then its frames.
    static void Type(params string[] lines)
    {
        foreach (string line in lines)
        {
            int frames = Host.Commands.Run(line, Frame);
            for (int i = 0; i <= frames; i++)
            {
                EngineLoop.Step(Frame);
            }
        }
    }

    // Runs frames until the window is open and has had its first frame (Start), for at most 5 seconds.
    static T Open<T>() where T : UIWindowBase
    {
        var clock = Stopwatch.StartNew();
        while (clock.ElapsedMilliseconds < 5000)
        {
            T window = UIMixedManager.GetUI<T>();
            if (window != null && window.gameObject.activeSelf)
            {
                EngineLoop.Step(Frame);
                return window;
            }
            EngineLoop.Step(Frame);
            Thread.Sleep(2);
        }
        throw new TimeoutException(typeof(T).Name + " did not open");
    }

    static void LogIn(string name, string password)
    {
        Type("choose serverDrop 2", "type inputName " + name, "type inputPassword " + password, "tap loginButton");
    }

    static void CreateRecord(string role)
    {
        LogIn("ann", "pw");
        Open<RecordRoleWindow>();
        Type("tap " + role, "tap okButton");
        Open<MainWindow>();
    }

    [Fact]
    public void LogInChecksItsInputRejectsAWrongPasswordAndTakesTheRightOneAfterAChangeOfAccount()
    {
        Type("choose serverDrop 2", "type inputName ", "type inputPassword pw", "tap loginButton");
        Assert.Contains("请输入用户名", Open<ConfirmWindow>().textContent.text);
        Type("tap btnOK", "type inputName ann", "type inputPassword ", "tap loginButton");
        Assert.Contains("请输入密码", Open<ConfirmWindow>().textContent.text);
        Type("tap btnOK");
        LogIn("ann", "pw");
        Open<RecordRoleWindow>();

        Restart();
        LogIn("ann", "wrong");
        Assert.Contains("密码错误", Open<ConfirmWindow>().textContent.text);
        Type("tap btnOK", "tap changeAccountButton");
        LogIn("ann", "pw");
        Open<RecordRoleWindow>();
        Assert.Null(UIMixedManager.GetUI<LoginWindow>());
    }

    [Fact]
    public void FirstRunCreatesARecordOfAnUnlockedClassWhichIsChosenLaterToReachTheTown()
    {
        LogIn("ann", "pw");
        RecordRoleWindow roles = Open<RecordRoleWindow>();
        // The priest needs a warrior of level 5.
        Type("tap roleObjects[3]");
        Assert.Equal("解锁条件", roles.roleInfo.infoTitle.text);
        Assert.False(roles.okButton.gameObject.activeInHierarchy);
        Type("tap roleObjects[2]", "tap okButton");
        Open<MainWindow>();
        Assert.Equal(3, DataMgr.playerData.roleId);

        Restart();
        LogIn("ann", "pw");
        RecordWindow records = Open<RecordWindow>();
        Assert.Equal("法师", records.arrItems[0].nameText.text);
        Assert.Equal("Lv.1", records.arrItems[0].lvText.text);
        Type("tap arrItems[0]/recordBg/play");
        MainWindow main = Open<MainWindow>();
        Assert.Equal("Town", SceneManager.GetActiveScene().name);
        Assert.Equal("等级:1", main.textLv.text);
        Assert.Equal("100", main.textGold.text);
    }

    [Fact]
    public void TheClassDefaultSkillTipOpensAndCloses()
    {
        LogIn("ann", "pw");
        Open<RecordRoleWindow>();
        Type("tap roleObjects[1]", "tap skillInfos[0]");
        TipsWindow tips = Open<TipsWindow>();
        Assert.Equal("弓箭手技能1", tips.itemDetailsPanel.commonInfo.nameText.text);
        Assert.Equal("弓箭手", tips.itemDetailsPanel.commonInfo.jobText.text);
        Type("tap btnClose");
        Assert.False(tips.gameObject.activeSelf);
    }

    [Fact]
    public void DeletingARecordAsksFirstAndTheServerForgetsIt()
    {
        CreateRecord("roleObjects[0]");
        Restart();
        LogIn("ann", "pw");
        Open<RecordWindow>();
        Assert.True(DataMgr.playerData.dicRecord.ContainsKey(1));
        Type("tap arrItems[0]/recordBg/remove");
        Open<ConfirmWindow>();
        Assert.True(DataMgr.playerData.dicRecord.ContainsKey(1));
        Type("tap btnOK");
        var clock = Stopwatch.StartNew();
        while (DataMgr.playerData.dicRecord.ContainsKey(1) && clock.ElapsedMilliseconds < 5000)
        {
            EngineLoop.Step(Frame);
            Thread.Sleep(2);
        }
        Assert.False(DataMgr.playerData.dicRecord.ContainsKey(1));
    }
}
