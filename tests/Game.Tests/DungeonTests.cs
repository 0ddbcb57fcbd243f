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
    // A dungeon scene's "Grid" with the editor's area prefabs: 4x4-cell pieces, one open piece for
    // every set of two or more exits and a normal and a big (magic circle) closed piece per exit.
    static MapGenerator MakeGrid()
    {
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var areas = new List<AreaObject>();
        for (int mask = 1; mask < 16; mask++)
        {
            var exits = new List<AREA_DIRECTION>();
            for (int d = 1; d <= 4; d++)
            {
                if ((mask & (1 << (d - 1))) != 0) exits.Add((AREA_DIRECTION)d);
            }
            var types = exits.Count > 1 ? new[] { AREA_TYPE.OPEN_NORMAL } : new[] { AREA_TYPE.CLOSE_NORMAL, AREA_TYPE.CLOSE_BIG };
            foreach (AREA_TYPE type in types)
            {
                GameObject go = new GameObject(type + "_" + mask);
                go.transform.SetParent(prefabs.transform);
                new GameObject("MiniMap").transform.SetParent(go.transform);
                if (type == AREA_TYPE.CLOSE_BIG)
                {
                    new GameObject("MagicCircle", typeof(MMagicCircle)).transform.SetParent(go.transform);
                }
                AreaObject area = go.AddComponent<AreaObject>();
                area.areaId = areas.Count + 1;
                area.areaType = type;
                area.jointDataList = exits.Select(d => new JointData(d, null)).ToList();
                area.neighborDataList = new List<JointData>();
                area.localRightTop = new Vector2(4, 4);
                area.cellHalfNumberWidth = area.cellHalfNumberHeight = 2;
                areas.Add(area);
            }
        }
        GameObject grid = new GameObject("Grid", typeof(Grid));
        MapGenerator generator = grid.AddComponent<MapGenerator>();
        generator.allAreaPrefabList = areas;
        generator.tileRightTop = new Vector2(4, 4);
        generator.openAreaProbability = new OpenAreaProbability();
        generator.openAreaNumber = new OpenAreaData();
        generator.desiredCloseAreaNumber = new CloseAreaData();
        generator.generatedCloseAreaNumber = new CloseAreaData();
        return generator;
    }

    // The server's dungeon info: seed, level, dungeon type, not a boss dungeon.
    static void SendDungeonInfo(int seed, int level, ushort type)
    {
        var body = new BinaryWriter(new MemoryStream());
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
        return Areas(generator).Select(a => a.areaId + "@" + a.transform.localPosition).ToList();
    }

    [Fact]
    public void ServerSeedBuildsTheSameConnectedDungeonWithTheLevelsMagicCircles()
    {
        EngineLoop.Reset();
        TestSetup.LoadConfig();
        SceneManager.BuildScenes.Clear();
        SceneManager.BuildScenes.AddRange(new[] { "StartScene", "Town", "Dungeon2", "Dungeon3" });
        SceneManager.LoadScene(3);
        EngineLoop.Step(0.02f);
        // The start scene's game manager, whose dungeon difficulty the generator copies.
        GameObject managers = new GameObject("Managers");
        managers.SetActive(false);
        MGameManager.instance = managers.AddComponent<MGameManager>();
        MapGenerator generator = MakeGrid();
        EngineLoop.Step(0.02f);

        // Dungeon 3 at level 2: 2 magic-circle areas and 3 normal closed areas (Config.dungeon).
        SendDungeonInfo(42, 2, DungeonType.Single);
        List<string> first = Layout(generator);
        List<AreaObject> areas = Areas(generator);
        List<AreaObject> big = areas.FindAll(a => a.areaType == AREA_TYPE.CLOSE_BIG);
        Assert.Equal(2, big.Count);
        Assert.True(areas.Count(a => a.areaType == AREA_TYPE.CLOSE_NORMAL) >= 3);
        Assert.Equal(new[] { 0, 1 }, big.Select(a => a.GetComponentInChildren<MMagicCircle>().circleId).OrderBy(i => i));
        Assert.All(big, a => Assert.Equal(1, a.GetComponentInChildren<MMagicCircle>().monsterAreaId));
        Assert.All(areas, a => Assert.All(a.jointDataList, j => Assert.NotNull(j.nextArea)));

        SendDungeonInfo(42, 2, DungeonType.Single);
        Assert.Equal(first, Layout(generator));
        SendDungeonInfo(4242, 2, DungeonType.Single);
        Assert.NotEqual(first, Layout(generator));
    }
}
