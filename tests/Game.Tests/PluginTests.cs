using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FlatBuffers;
using MConfig;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class PluginTests
{
    // Job 31: gold dropped by the server (450) is spawned from the "gold" pool, flies to the player
    // who touches it (LeanTween), every 20th coin tells the server (151), and leaving the dungeon
    // puts the coins back in the pool for the next drop.
    [Fact]
    public void DroppedGoldFliesToThePlayerAndReturnsToThePool()
    {
        EngineLoop.Reset();
        TestSetup.LoadConfig();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        TcpClient server = TestSetup.ConnectToListener(listener);

        GameObject managers = new GameObject("Managers");
        managers.AddComponent<OtherPlayerIndicatorManager>();
        MMonsterManager monsterManager = managers.AddComponent<MMonsterManager>();
        // The coin prefab as the editor sets it up: tagged Gold, with its collider and animator.
        GameObject prefab = new GameObject("gold");
        prefab.tag = MTag.Gold;
        DropGold prefabGold = prefab.AddComponent<DropGold>();
        prefabGold.col = prefab.AddComponent<CircleCollider2D>();
        prefabGold.animator = prefab.AddComponent<Animator>();
        prefab.SetActive(false);
        monsterManager.prefabGold = prefab.transform;
        GameObject hero = new GameObject("hero");
        hero.transform.position = new Vector3(10.5f, 20.5f, 0f);
        hero.AddComponent<CircleCollider2D>().radius = 3f;
        // A player whose position the sync does not move.
        hero.AddComponent<Player>().DisableUpdateSyncPosition();
        EngineLoop.Step(0.02f);

        // MPtDropGold: ushort count, float x, float y.
        System.Func<ushort, ByteBuffer> dropGold = count =>
        {
            var body = new MemoryStream();
            var w = new BinaryWriter(body);
            w.Write(count); w.Write(10f); w.Write(20f);
            return new ByteBuffer(body.ToArray());
        };
        Transform pool = PoolManager.Pools["gold"].transform;
        try
        {
            MMonsterManager.instance.EnterDungeon();
            MProtocolManager.HandleProtocol(ProtoID.MSG_DROP_GOLD, dropGold(20));
            Assert.Equal(20, pool.childCount);
            for (int i = 0; i < 40; i++)
            {
                EngineLoop.Step(0.02f);
            }
            DropGold coin = pool.GetChild(0).GetComponent<DropGold>();
            Assert.Equal(hero.transform.position, coin.transform.position);
            Assert.False(coin.col.enabled);
            var r = new BinaryReader(server.GetStream());
            Assert.Equal(4, r.ReadInt32());
            Assert.Equal((int)ProtoID.MSG_CURRENCY_CHANGE_TEMP, r.ReadInt32());

            MMonsterManager.instance.LeaveDungeon();
            Assert.False(coin.gameObject.activeSelf);
            MMonsterManager.instance.EnterDungeon();
            MProtocolManager.HandleProtocol(ProtoID.MSG_DROP_GOLD, dropGold(1));
            // The spawned coin is a reused one, so its collider, off since the pick-up, is on again.
            Assert.Equal(20, pool.childCount);
            DropGold again = System.Array.Find(pool.GetComponentsInChildren<DropGold>(), g => g.gameObject.activeSelf);
            Assert.True(again.col.enabled);
        }
        finally
        {
            MMonsterManager.instance.LeaveDungeon();
            MTcpManager.instance.Dispose();
            server.Close();
            listener.Stop();
        }
    }
}
