using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dungeon;
using FlatBuffers;
using MConfig;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DungeonTests
{
    // The server's dungeon info: seed, level, dungeon type, not a boss dungeon.
    static void SendDungeonInfo(int seed, int level, ushort type)
    {
        var body = new BinaryWriter(new MemoryStream());
        // BinaryWriter writes each field little-endian in this order; the type goes out as a
        // four-byte int even though the caller passes a ushort.
        body.Write(seed); body.Write(level); body.Write((int)type); body.Write((ushort)0);
        MProtocolManager.HandleProtocol(ProtoID.MSG_DUNGEON_INFO, new ByteBuffer(((MemoryStream)body.BaseStream).ToArray()));
        for (int i = 0; i < 10; i++)
        {
            EngineLoop.Step(0.02f);
        }
    }

    static List<AreaObject> Areas(MapGenerator generator)
    {
        return generator.GetComponentsInChildren<AreaObject>().ToList();
    }

    static List<string> Layout(MapGenerator generator)
    {
        // One string per area, its id and local position, in child order, so two lists are equal
        // only when the same areas sit in the same places.
        return Areas(generator).Select(a => a.areaId + "@" + a.transform.localPosition).ToList();
    }

    [Fact]
    public void ServerSeedBuildsTheSameConnectedDungeonWithTheLevelsMagicCircles()
    {
        EngineLoop.Reset();
        TestSetup.LoadConfig();
        // The start scene's game manager, whose dungeon difficulty the generator copies.
        GameObject managers = new GameObject("Managers");
        managers.SetActive(false);
        MGameManager.instance = managers.AddComponent<MGameManager>();
        // Dungeon 3 as host/ builds it: "Grid" with the editor's area prefabs.
        Host.Scenes.Init();
        SceneManager.LoadScene(3);
        EngineLoop.Step(0.02f);
        EngineLoop.Step(0.02f);
        MapGenerator generator = GameObject.Find("Grid").GetComponent<MapGenerator>();

        // Dungeon 3 at level 2: 2 magic-circle areas and 3 normal closed areas (Config.dungeon).
        SendDungeonInfo(42, 2, DungeonType.Single);
        List<string> first = Layout(generator);
        List<AreaObject> areas = Areas(generator);
        List<AreaObject> big = areas.FindAll(a => a.areaType == AREA_TYPE.CLOSE_BIG);
        Assert.Equal(2, big.Count);
        Assert.True(areas.Count(a => a.areaType == AREA_TYPE.CLOSE_NORMAL) >= 3);
        Assert.Equal(new[] { 0, 1 }, big.Select(a => a.GetComponentInChildren<MMagicCircle>().circleId).OrderBy(i => i));
        Assert.All(big, a => Assert.Equal(1, a.GetComponentInChildren<MMagicCircle>().monsterAreaId));
        // Every joint of every area must lead to another area, so no door opens onto nothing.
        Assert.All(areas, a => Assert.All(a.jointDataList, j => Assert.NotNull(j.nextArea)));

        // The same seed a second time must give the identical layout, and seed 4242 must give a
        // different one.
        SendDungeonInfo(42, 2, DungeonType.Single);
        Assert.Equal(first, Layout(generator));
        SendDungeonInfo(4242, 2, DungeonType.Single);
        Assert.NotEqual(first, Layout(generator));
        Host.Scenes.Quit();
    }
}
