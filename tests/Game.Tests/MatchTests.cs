using System.IO;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Multiplayer matches (ref/jobs.md C 13-16): ann plays in host/, bob is a raw client.
/// </summary>
public class MatchTests : HostTests
{
    static GameServer.World World { get { return GameServer.Program.World; } }

    static GameServer.Writer Ints(params int[] values)
    {
        var w = new GameServer.Writer();
        foreach (int v in values)
        {
            w.Int(v);
        }
        return w;
    }

    // ann, a new warrior, asks for a random match of level 1 from the portal's selection.
    static MainWindow RandomMatch()
    {
        CreateRecord("roleObjects[0]");
        Type("drag moveJoystick 0 50 1", "tap btnMulti", "tap btnEntry");
        MainWindow main = Open<MainWindow>();
        WaitUntil(() => { lock (World.sync) return World.rooms.Count == 1; });
        return main;
    }

    [Fact]
    public void PlayersWhoAskForTheSameLevelMeetInARoomThatTellsThemWhenItIsFull()
    {
        MainWindow main = RandomMatch();
        Assert.Equal("难度1随机匹配中...<color=#D8A03A>(1/2)</color>", main.textMatchStatus.text);
        using (OtherPlayer bob = new OtherPlayer("bob"))
        {
            bob.Send(171, new GameServer.Writer().UShort(1));
            Assert.Equal(1, bob.Read(171).ReadUInt16());
            JumpToMultipleWindow countDown = Open<JumpToMultipleWindow>();
            Assert.True(main.imageMatchSucceed.gameObject.activeSelf);
            Type("show", "tap btnAgree");
            BinaryReader ready = bob.Read(173);
            Assert.Equal(1, ready.ReadInt32());
        }
    }
}
