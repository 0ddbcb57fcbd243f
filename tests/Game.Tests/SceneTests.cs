/*
 * Runs the client's dungeon change with no server: it loads config, data, UI and the start scene's
 * managers, feeds a player init and the dungeon-change answer straight into
 * MProtocolManager.HandleProtocol, and steps the engine. MSceneManager.EnterDungeon only marks the
 * change as pending; the handled answer then loads the scene, shows MainWindow in its fight layout
 * and raises EnterDungeon with the answer's fields. The test checks all three results and that the
 * pending flag clears.
 */
using System.IO;
using FlatBuffers;
using MConfig;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Fact]
    public void EnteringADungeonLoadsItsSceneAndOpensMainWindowForIt()
    {
        EngineLoop.Reset();
        TestSetup.LoadConfig();
        DataMgr.InitData();
        UIMixedManager.Init();
        SceneManager.BuildScenes.Clear();
        // Only these scene names can be loaded.
        SceneManager.BuildScenes.AddRange(new[] { "StartScene", "Town", "Dungeon2", "Dungeon3" });
        // The start scene's managers, kept across scene loads under "Managers".
        GameObject managers = new GameObject("Managers");
        // Kept across loads, so the managers survive the switch to Dungeon3.
        Object.DontDestroyOnLoad(managers);
        Object.Instantiate(Resources.Load<GameObject>("scene/MPlayerManager"), managers.transform);
        Object.Instantiate(Resources.Load<GameObject>("scene/MMonsterManager"), managers.transform);
        // As in the editor's MainWindow prefab: btnHome's third Image is the scene icon, the
        // weapon button has its Image and the action button sits in its own panel.
        MainWindow prefab = Resources.Load<GameObject>("UI/MainWindow").GetComponent<MainWindow>();
        for (int i = 0; i < 3; i++)
        {
            new GameObject("Image", typeof(Image)).transform.SetParent(prefab.btnHome.transform);
        }
        prefab.btnChangeWeapon.gameObject.AddComponent<Image>();
        GameObject actionPanel = new GameObject("ActionPanel");
        actionPanel.transform.SetParent(prefab.transform);
        prefab.btnAction.transform.SetParent(actionPanel.transform);
        // The logged-in player (level 1) from the server's player init.
        var init = new BinaryWriter(new MemoryStream());
        // The body must follow the order MPtPlayerInit reads; any shift would misread every later
        // field.
        init.Write((ushort)1); init.Write((ushort)100); init.Write((short)0); init.Write((short)0);
        init.Write(1); init.Write(0); init.Write(1); init.Write(0); init.Write(0); init.Write(0);
        init.Write((ushort)0); init.Write(1);
        MProtocolManager.HandleProtocol(MPtPlayerInit.MessageId, new ByteBuffer(((MemoryStream)init.BaseStream).ToArray()));
        EngineLoop.Step(0.02f);
        MSceneManager.instance.Init();
        object[] entered = null;
        EventCallback onEnter = args => entered = args;
        EventManager.RegisterEvent(EventID.EnterDungeon, onEnter);

        // Only the request is made here; isDungeonChanging stays true until the answer is handled.
        MSceneManager.instance.EnterDungeon(3);
        Assert.True(MSceneManager.instance.isDungeonChanging);
        // The server's answer: key, dungeon 3, type 1 (fight dungeon), level 2, portal at (1.5, -2), seed 42.
        var body = new MemoryStream();
        var writer = new BinaryWriter(body);
        // Seven fields, in read order: two ints, two ushorts, two floats and an int.
        writer.Write(3); writer.Write(3); writer.Write((ushort)1); writer.Write((ushort)2);
        writer.Write(1.5f); writer.Write(-2f); writer.Write(42);
        MProtocolManager.HandleProtocol(ProtoID.MSG_CHANGE_DUNGEON, new ByteBuffer(body.ToArray()));
        // One step lets the scene load and MainWindow open.
        EngineLoop.Step(0.02f);
        EventManager.RemoveEvent(EventID.EnterDungeon, onEnter);

        Assert.Equal("Dungeon3", SceneManager.GetActiveScene().name);
        MainWindow main = UIMixedManager.GetUI<MainWindow>();
        Assert.True(main.gameObject.activeSelf);
        Assert.True(main.fightDungeonUI.activeSelf);
        // The fight layout hides the friends button.
        Assert.False(main.btnFriends.gameObject.activeSelf);
        Assert.False(MSceneManager.instance.isDungeonChanging);
        Assert.True(MSceneManager.instance.isInDungeon);
        // The event carries six of the seven fields, each with the type it was written in.
        Assert.Equal(new object[] { 3, (ushort)1, (ushort)2, 1.5f, -2f, 42 }, entered);
    }
}
