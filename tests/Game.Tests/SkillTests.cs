using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Skills. A warrior's slots hold its three skills (player_skill 1011 a whirlwind
/// button, 1012 a charge aimed with the skill joystick, 1013 a wall placed with it) and the general
/// skill 101 (the frog); each costs 10 of the 100 skill power, and its cooldown counts 5 seconds.
/// A ranger shoots 1021 with its first stick; a priest places 1043, an area that heals 5 each half
/// second, with its third; a ninja blinks (1051) with its first button and dashes (1052) with its
/// second stick.
/// </summary>
public class SkillTests : HostTests
{
    static Text Cooldown(string control)
    {
        return UIMixedManager.GetUI<MainWindow>().transform.Find(control + "/CDController").GetComponent<SkillCDController>().timeText;
    }

    // ann's classes that a class's level 5 unlocks: the priest a warrior's, the ninja a ranger's.
    static void LevelFive(int role)
    {
        lock (World.sync)
        {
            World.Login("ann", "pw").highLevels[role] = 5;
        }
    }

    // The other player joins the hero's run.
    static void Join(OtherPlayer other)
    {
        other.Send(20, new GameServer.Writer().Int(DataMgr.dungeonData.seed));
        other.Read(20);
    }

    // Unaimed (a tap, with no monster near), the skill goes the way the hero walks, and its start tells
    // the others so.
    static void TapUnaimed(OtherPlayer other, string control, int skillId)
    {
        Type("tap " + control);
        BinaryReader begin = other.Read(71);
        Assert.Equal(Hero.key, begin.ReadInt32());
        Assert.Equal(skillId, begin.ReadInt32());
        Assert.Equal(Hero.moveDirection, new Vector3(begin.ReadSingle(), begin.ReadSingle()));
    }

    [Fact]
    public void ASkillButtonsTapAndAJoysticksDragRunTheirSkillsForPowerWithACooldown()
    {
        // The charge dashes its 4 units (less 0.3) the way the stick is dragged, and hurts the
        // monster it runs through (70): the hero is put 2 units from one.
        MMonster near = EnterDungeon().Values.First();
        Hero.InitPos(near.transform.position + new Vector3(-2f, 0f));
        Type("wait 0.1");
        Vector3 start = Hero.transform.position;
        Vector3 way = near.transform.position - start;
        Type(string.Format(CultureInfo.InvariantCulture, "drag skillStick[1] {0} {1} 0.3", way.x, way.y), "wait 1");
        Assert.InRange(Vector3.Distance(Hero.transform.position, start), 3.5f, 3.8f);
        Assert.True(Cooldown("skillStick[1]").enabled);
        WaitUntil(() => near == null || near.hp < near.maxHp);

        Assert.IsType<MSkillAoeWhirlwind>(Hero.skillBase[0]);
        int power = DataMgr.playerData.skillPower;
        Type("tap btnSkill[0]");
        Assert.True(Hero.skillBase[0].gameObject.activeSelf);
        Assert.Equal(power - 10, DataMgr.playerData.skillPower);
        Assert.Equal("5", Cooldown("btnSkill[0]").text);
    }

    [Fact]
    public void ARunningWhirlwindAndASkillBeyondThePowerLeftCostNothing()
    {
        EnterDungeon();
        Type("tap btnSkill[0]", "tap btnSkill[0]");
        Assert.Equal(90, DataMgr.playerData.skillPower);
        // The frog until the power is below its cost; then a tap casts nothing.
        for (int i = 0; i < 9; i++)
        {
            Type("tap btnSkill[3]");
        }
        int left = DataMgr.playerData.skillPower;
        Assert.True(left < 10);
        Type("tap btnSkill[3]");
        Assert.Equal(left, DataMgr.playerData.skillPower);
    }

    [Fact]
    public void ASkillsStartGoesToTheOtherPlayersOfTheRun()
    {
        EnterDungeon();
        using (var other = new OtherPlayer("bob"))
        {
            Join(other);
            Type("tap btnSkill[0]");
            var begin = other.Read(71);
            Assert.Equal(Hero.key, begin.ReadInt32());
            Assert.Equal(1011, begin.ReadInt32());
            TapUnaimed(other, "skillStick[1]", 1012);
        }
    }

    [Theory]
    [InlineData("roleObjects[1]", "skillStick[0]", 1021)]
    [InlineData("roleObjects[4]", "skillStick[1]", 1052)]
    public void AnUnaimedShotOrDashGoesTheWayTheHeroWalks(string role, string control, int skillId)
    {
        LevelFive(2);
        EnterDungeon(role);
        using (var other = new OtherPlayer("bob"))
        {
            Join(other);
            TapUnaimed(other, control, skillId);
        }
    }

    [Fact]
    public void ABlinkJumpsAheadForItsPower()
    {
        LevelFive(2);
        EnterDungeon("roleObjects[4]");
        Type("tap btnSkill[0]");
        Assert.Equal(new Vector3(0f, 1.5f), Hero.transform.position);
        Assert.Equal(90, DataMgr.playerData.skillPower);
    }

    [Fact]
    public void APlacedHealingAreaHealsATeammateInItOnceEachHalfSecond()
    {
        LevelFive(1);
        EnterDungeon("roleObjects[3]");
        using (var bob = new OtherPlayer("bob"))
        {
            Join(bob);
            bob.Send(27, new GameServer.Writer());
            bob.Send(2, new GameServer.Writer().Float(0f).Float(0f));
            Player mate = null;
            WaitUntil(() => (mate = MPlayerManager.instance.GetFirstOtherPlayer()) != null && mate.transform.position == Hero.transform.position);
            // bob, on the server, down to 10 hp.
            FieldInfo hp = typeof(GameServer.Session).GetField("hp", BindingFlags.NonPublic | BindingFlags.Instance);
            GameServer.Session bobs = World.FindRun(DataMgr.dungeonData.seed).players[1];
            lock (World.sync)
            {
                hp.SetValue(bobs, 10);
            }
            Type("tap skillStick[2]", "wait 0.2");
            lock (World.sync)
            {
                Assert.Equal(15, hp.GetValue(bobs));
            }
        }
    }

    [Fact]
    public void ASkillEvolvedAtTheAnvilIsTheHerosSkillAnew()
    {
        CreateRecord("roleObjects[0]");
        MSkillBase before = Hero.skillBase[0];
        Type("drag moveJoystick 1 0 1", "tap btnAction");
        Open<EquipManageWindow>();
        // The list holds the two weapons, then the three skills; the first skill's evolve costs 20 gold.
        ulong skill = DataMgr.bagData.GetEquipKey(EquipType.Exclusive);
        Type("tap itemPrefab(Clone)#2", "tap btnStar");
        WaitUntil(() => DataMgr.itemData.items[skill].star == 1);
        Assert.NotSame(before, Hero.skillBase[0]);
        Assert.IsType<MSkillAoeWhirlwind>(Hero.skillBase[0]);
    }
}
