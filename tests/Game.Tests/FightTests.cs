using System.Collections.Generic;
using System.Linq;
using Dungeon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The single-player dungeon and the fight.
/// </summary>
public class FightTests : HostTests
{
    [Fact]
    public void AnOpenLevelsDungeonIsEnteredWhileALockedLevelsLockTakesTheTap()
    {
        DungeonSelectionWindow selection = SingleDungeons();
        DungeonBar[] bars = selection.contentRoot.GetComponentsInChildren<DungeonBar>();
        Assert.Equal(new[] { false, true }, bars.Select(b => b.LockRoot.activeSelf));
        Type("tap LockRoot");
        Assert.True(selection.gameObject.activeSelf);

        Type("tap btnEntry");
        WaitUntil(() => SceneManager.GetActiveScene().name == "Dungeon3" && MSceneManager.instance.isInDungeon);
        Assert.True(Open<MainWindow>().fightDungeonUI.activeSelf);
        Assert.False(selection.gameObject.activeSelf);
    }

    // The monster nearest to the hero once it has come that near (the monsters that spotted the
    // hero walk up to it at the server's real-time pace, from the next rooms); 5 is the hero's aim.
    static MMonster NearMonster(float distance = 5f)
    {
        MMonster near = null;
        WaitUntil(() => Vector3.Distance((near = MMonsterManager.instance.GetDicMonster().Values
            .OrderBy(m => Vector3.Distance(m.transform.position, Hero.transform.position)).First())
            .transform.position, Hero.transform.position) < distance, 20);
        return near;
    }

    [Fact]
    public void TheMapIsBuiltFromTheServersSeedAndTheServerFillsItsAreasWithMonsters()
    {
        Dictionary<int, MMonster> monsters = EnterDungeon();
        MapGenerator map = GameObject.Find("Grid").GetComponent<MapGenerator>();
        // The server's seed, or a next one where that gave too few closed areas.
        Assert.InRange((long)map.Seed - DataMgr.dungeonData.seed, 0, 100);
        // Dungeon 3 at level 1: one magic circle area and two normal closed areas.
        List<AreaObject> areas = map.GetComponentsInChildren<AreaObject>().ToList();
        Assert.Single(areas, a => a.areaType == AREA_TYPE.CLOSE_BIG);
        Assert.True(areas.Count(a => a.areaType == AREA_TYPE.CLOSE_NORMAL) >= 2);
        // Two monsters in each area but the start, where the client built it.
        Assert.Equal(2 * (areas.Count - 1), monsters.Count);
        Assert.All(monsters.Values, m => Assert.Contains(areas, a =>
            Vector2.Distance(a.transform.position, m.transform.position) < 1.5f && a.transform.position != Vector3.zero));
    }

    [Fact]
    public void HoldingAttackAimsAtTheNearestMonsterWhoseHitsTheServerCounts()
    {
        Dictionary<int, MMonster> monsters = EnterDungeon();
        NearMonster();
        int count = monsters.Count;
        Type("hold btnAttack 1");
        // Each shot aims at the monster nearest at the time (the monsters keep moving): one of them
        // is hurt, or dead.
        WaitUntil(() => monsters.Count < count || monsters.Values.Any(m => m.hp < m.maxHp), 10);
    }

    [Fact]
    public void MonstersComeAndDieOfHitsForExperienceAndGold()
    {
        Dictionary<int, MMonster> monsters = EnterDungeon();
        NearMonster();
        List<MMonster> before = monsters.Values.ToList();
        Type("hold btnAttack 6");
        WaitUntil(() => monsters.Count < before.Count);
        Assert.All(before.Where(m => !monsters.ContainsValue(m)), m => Assert.True(m.isDying));
        // 10 experience a monster of the level 1 (new_monster), out of 50 for level 2.
        WaitUntil(() => DataMgr.playerData.exp == 10 * (before.Count - monsters.Count));
        Assert.Equal("经验:" + DataMgr.playerData.exp + "/50", UIMixedManager.GetUI<MainWindow>().textExp.text);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag(MTag.Gold));
    }

    // Frames at the host's pace, for the seconds or until done: the server's monsters keep real time.
    static void AtHostPace(float seconds, System.Func<bool> done = null)
    {
        for (float t = 0; t < seconds && (done == null || !done()); t += Frame)
        {
            EngineLoop.Step(Frame);
            System.Threading.Thread.Sleep(16);
        }
    }

    [Fact]
    public void AMonstersHitHurtsAndBlindsForASecondAndBulletsInTheInvincibleSecondAfterDoNothing()
    {
        EnterDungeon();
        MMonster near = NearMonster(3.5f);
        GameObject blind = Hero.transform.Find("blind").gameObject;
        // From here at the host's pace, once the replies to hits in the faster frames are in.
        AtHostPace(0.2f);
        int before = Hero.hp;
        AtHostPace(5f, () => Hero.hp < before);
        int hit = Hero.hp;
        // One bullet's damage (new_monster: 2) and its buff (buff 2: blind for 1000 ms).
        Assert.Equal(before - 2, hit);
        AtHostPace(0.2f, () => blind.activeSelf);
        Assert.True(blind.activeSelf);
        // A volley as a shoot message (25) fires it reaches the hero within the second.
        near.Shoot(near.transform.position, Hero.transform.position, 1);
        AtHostPace(0.9f);
        Assert.Equal(hit, Hero.hp);
        WaitUntil(() => !blind.activeSelf);
    }

    [Fact]
    public void WalkingIntoTheMagicCircleUnlocksItOnceAndCallsAWaveOfMonsters()
    {
        Dictionary<int, MMonster> monsters = EnterDungeon();
        MMagicCircle circle = GameObject.Find("Grid").GetComponentInChildren<MMagicCircle>();
        MagicCircleMiniMap miniMap = circle.GetComponentInChildren<MagicCircleMiniMap>();
        Text count = UIMixedManager.GetUI<MainWindow>().circleAreaCountObject.GetComponentInChildren<Text>();
        // Unlocked circles of the two normal closed areas of the level.
        Assert.Equal("0/2", count.text);
        int before = monsters.Count;
        WalkTo(circle.transform.position, 1f);
        WaitUntil(() => count.text == "1/2");
        Assert.Same(miniMap.triggerCircle, miniMap.GetComponent<SpriteRenderer>().sprite);
        Assert.False(circle.GetComponent<CircleCollider2D>().enabled);
        WaitUntil(() => monsters.Count == before + 2);
    }

    [Fact]
    public void KillingTheDungeonsMonstersFillsTheBossProgressWhoseTopSummonsToTheBoss()
    {
        Dictionary<int, MMonster> monsters = EnterDungeon();
        MainWindow main = UIMixedManager.GetUI<MainWindow>();
        Slider progress = main.GetComponentInChildren<MProgressSystem>().progress;
        Kill(monsters.Keys.Take(1));
        // A kill's experience (10) out of constant 12 (100).
        WaitUntil(() => progress.value > 0);
        Assert.Equal(0.1f, progress.value, 3);

        Kill(monsters.Keys);
        WaitUntil(() => SceneManager.GetActiveScene().name == "Dungeon2");
        Assert.Equal(1f, progress.value);
        // The boss's bar, four bars of its hp, fills as it shows.
        WaitUntil(() => main.BossHPOject.activeSelf && main.BossHPOject.GetComponent<BossHP>().txtCount.text == "X4");
    }

    [Fact]
    public void DeathEndsTheRunInGameOverWhoseConfirmGoesHomeWhereTheLevelGainedShows()
    {
        Dictionary<int, MMonster> monsters = EnterDungeon();
        // Five monsters of 10 experience: level 2.
        Kill(monsters.Keys.Take(5));
        WaitUntil(() => DataMgr.playerData.lv == 2);
        // Bullets of new_monster 1 (2 each) as the hero reports them (13), more than its hp.
        for (int i = 0; i < 60; i++)
        {
            MPtBeHurtByMonster.Send(MProtocolManager.SendByteBuffer, 1, 1);
        }
        Open<GameoverWindow>();
        Type("tap btnConfirm");
        LevelUpWindow levelUp = Open<LevelUpWindow>();
        Assert.Equal("Town", SceneManager.GetActiveScene().name);
        Assert.Equal(Hero.maxHp, Hero.hp);
        Assert.Equal("+ 1", levelUp.leveUpInfo.txtLv.text);
        // A tap closes the window once its animation is over.
        Type("wait 3", "tap btnBg");
        Assert.False(levelUp.gameObject.activeSelf);
    }

    [Fact]
    public void ADungeonKeyFromTheBagEntersItsDungeonOnceConfirmedAndIsUsedUp()
    {
        CreateRecord("roleObjects[0]");
        // The GM table gives the key of dungeon 3, level 1 (item 13001); it lands in bag slot 2.
        Type("drag moveJoystick 0 -1 1");
        Open<GMWindow>();
        Type("type input 13001", "tap btn");
        WaitUntil(() => DataMgr.bagData.GetBagItem(2) != null);
        Type("tap btnClose", "tap btnBag", "tap nonEquipManager/commonItemPrefab(Clone)#1", "tap btnEnterDungeon");
        Open<ConfirmWindow>();
        Type("tap btnCancel", "wait 0.3");
        Assert.Equal("Town", SceneManager.GetActiveScene().name);
        Assert.Equal(13001, DataMgr.bagData.GetBagItem(2).cfgId);

        Type("tap btnEnterDungeon", "tap btnOK");
        WaitUntil(() => SceneManager.GetActiveScene().name == "Dungeon3" && MSceneManager.instance.isInDungeon);
        Assert.Null(DataMgr.bagData.GetBagItem(2));
    }
}
