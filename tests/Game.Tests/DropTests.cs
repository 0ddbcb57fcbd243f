using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drops and what the hero takes in a dungeon: a monster of new_monster 1 leaves
/// 10 coins, an HP potion, an energy orb, a skill stone and the spare weapon 11000 where it dies; an
/// open area, such as the start, holds a treasure box of tier 1 (prize 1: the spare weapon).
/// </summary>
public class DropTests : HostTests
{
    static MainWindow Main
    {
        get { return UIMixedManager.GetUI<MainWindow>(); }
    }

    // The drop of that item lying on the ground, once the kill's drops are there.
    static DropItem Drop(int itemId)
    {
        DropItem drop = null;
        WaitUntil(() => (drop = Drops().FirstOrDefault(d => d.info.itemId == itemId)) != null);
        return drop;
    }

    static IEnumerable<DropItem> Drops()
    {
        return GameObject.FindGameObjectsWithTag(MTag.Drop).Select(g => g.GetComponent<DropItem>());
    }

    // The keys of the count monsters nearest to the hero.
    static IEnumerable<int> Nearest(Dictionary<int, MMonster> monsters, int count)
    {
        return monsters.OrderBy(m => Vector3.Distance(m.Value.transform.position, Hero.transform.position)).Take(count).Select(m => m.Key);
    }

    // The hero stands on the drop (put there where a wall keeps the walk from it: a monster may die
    // by one), where btnPick takes the nearest one: the client refuses at once with its message, or
    // the server's answer takes the drop off the ground.
    static void PickAt(DropItem drop)
    {
        WalkTo(drop.transform.position, 0.5f);
        if (Vector3.Distance(Hero.transform.position, drop.transform.position) > 0.5f)
        {
            Hero.InitPos(drop.transform.position);
            Type("wait 0.1");
        }
        int lying = Drops().Count();
        Type("tap btnPick");
        MessageWindow refusal = UIMixedManager.GetUI<MessageWindow>();
        if (refusal == null || !refusal.gameObject.activeSelf)
        {
            WaitUntil(() => Drops().Count() < lying);
        }
    }

    static string Message()
    {
        return Open<MessageWindow>().GetComponentInChildren<Text>().text;
    }

    [Fact]
    public void WalkingOntoAKillsDropsShowsPickWhoseTapsMoveThemIntoTheBagWithANotice()
    {
        Kill(Nearest(EnterDungeon(), 1));
        Drop(100);
        // The spare weapon is no better than the worn one (both of level 1 and quality 1): its
        // notice's arrow points down.
        PickAt(Drop(11000));
        DropInfoWindow notice = Open<DropInfoWindow>();
        Assert.Equal("木棍", notice.GetComponentInChildren<Text>().text);
        Assert.Same(notice.down, notice.upDownImage.sprite);
        for (int round = 0; round < 3 && Drops().Any(); round++)
        {
            PickAt(Drops().First());
        }
        Assert.Empty(Drops());
        WaitUntil(() => DataMgr.bagData.GetBagItem(2) != null && DataMgr.bagData.hpPotion == 1);
        Assert.Equal(11000, DataMgr.bagData.GetBagItem(2).cfgId);
        Assert.Equal("1", Main.transform.Find("btnHp/textNum").GetComponent<Text>().text);
        // The notices of the two picks, one after the other.
        Assert.Contains(Open<DropInfoWindow>().GetComponentInChildren<Text>().text, new[] { "获得物品", "木棍" });
    }

    // The hero stands on the first drop and taps btnPick, which takes the nearest drop, until the
    // code refuses one; then on the other.
    static string Refused(int first, int other)
    {
        foreach (int itemId in new[] { first, other, other })
        {
            PickAt(Drop(itemId));
            MessageWindow window = UIMixedManager.GetUI<MessageWindow>();
            if (window != null && window.gameObject.activeSelf)
            {
                return window.GetComponentInChildren<Text>().text;
            }
        }
        return null;
    }

    [Fact]
    public void AnItemForAFullBagIsRefusedWithTheCodesMessageAndStays()
    {
        CreateRecord("roleObjects[0]");
        // The GM table fills the bag's other 11 slots.
        Type("drag moveJoystick 0 -1 1");
        Open<GMWindow>();
        Type("type input " + string.Join(",", Enumerable.Repeat("11000", 11)), "tap btn");
        WaitUntil(() => !DataMgr.bagData.HasEmptyLocation());
        Type("tap btnClose", "drag moveJoystick 0 50 2", "tap btnSingle", "tap btnEntry");
        Dictionary<int, MMonster> monsters = null;
        WaitUntil(() => (monsters = MMonsterManager.instance.GetDicMonster()).Count > 0);
        Kill(Nearest(monsters, 1));
        Assert.Equal("背包数量达到上限", Refused(100, 11000));
        Assert.NotNull(Drop(11000));
    }

    [Fact]
    public void APotionAboveTheCapOfConstant4IsRefusedWithTheCodesMessageAndStays()
    {
        Dictionary<int, MMonster> monsters = EnterDungeon();
        DataMgr.bagData.hpPotion = (int)MConstant.GetConstant(4);
        Kill(Nearest(monsters, 1));
        Assert.Equal("血瓶已满", Refused(11000, 100));
        Assert.NotNull(Drop(100));
    }

    [Fact]
    public void APotionHealsTheHurtHeroAndWithoutOneTheCodeSendsNothing()
    {
        Dictionary<int, MMonster> monsters = EnterDungeon();
        Type("tap btnHp");
        Assert.Equal("血瓶数量不足", Message());
        Type("wait 3.5");
        Kill(Nearest(monsters, 1));
        // The nearest drop first: the weapon, unless the potion is as near.
        PickAt(Drop(11000));
        if (Drops().Any(d => d.info.itemId == 100))
        {
            PickAt(Drop(100));
        }
        WaitUntil(() => DataMgr.bagData.hpPotion == 1);

        // Five bullets of new_monster 1 (2 each) as the hero reports them (13); a potion heals 30.
        for (int i = 0; i < 5; i++)
        {
            MPtBeHurtByMonster.Send(MProtocolManager.SendByteBuffer, 1, 1);
        }
        int hurt = 0;
        WaitUntil(() => (hurt = Hero.hp) <= Hero.maxHp - 10);
        Type("tap btnHp");
        WaitUntil(() => DataMgr.bagData.hpPotion == 0 && Hero.hp > hurt);
        Assert.Equal("0", Main.transform.Find("btnHp/textNum").GetComponent<Text>().text);
    }

    [Fact]
    public void CoinsTheHeroWalksOverAreCountedAndEveryTwentyAddToTheGold()
    {
        Kill(Nearest(EnterDungeon(), 2));
        WaitUntil(() => GameObject.FindGameObjectsWithTag(MTag.Gold).Length == 20);
        for (int round = 0; round < 20 && DataMgr.currencyData.gold == 100; round++)
        {
            GameObject coin = GameObject.FindGameObjectsWithTag(MTag.Gold).FirstOrDefault(g => g.GetComponent<DropGold>().col.enabled);
            if (coin != null)
            {
                WalkTo(coin.transform.position, 0.5f);
            }
            Type("wait 0.7");
        }
        // 20 coins of constant 33 (1 gold each).
        Assert.Equal(120, DataMgr.currencyData.gold);
        Assert.Equal("120", Main.textGold.text);
    }

    [Fact]
    public void AnOrbTheHeroWalksOverChargesTheWornWeaponShortOfItsFullEnergy()
    {
        Dictionary<int, MMonster> monsters = EnterDungeon();
        // The spare weapon evolved holds up to 110 with its 100, and is worn through the bag.
        ulong spare = DockTests.Evolved(DataMgr.bagData.GetBagItem(1).itemKey);
        Type("tap btnBag", "tap nonEquipManager/commonItemPrefab(Clone)", "tap btnEquip", "tap weaponPanel/btnEquips[0]", "tap btnClose");
        WaitUntil(() => DataMgr.bagData.GetEquipKey(EquipType.Weapon) == spare);
        Kill(Nearest(monsters, 1));
        GameObject orb = null;
        WaitUntil(() => (orb = GameObject.FindGameObjectsWithTag(MTag.Energy).FirstOrDefault()) != null);
        WalkTo(orb.transform.position, 0.3f);
        WaitUntil(() => DataMgr.itemData.items[spare].energy == 101);
        Assert.Equal("101", MainWeaponManager.instance.numberText.text);
    }

    [Fact]
    public void TheTreasureBoxAtTheStartGivesItsTiersPrizeOnce()
    {
        EnterDungeon();
        Type("tap btnAction");
        WaitUntil(() => DataMgr.bagData.GetBagItem(2) != null);
        Assert.Equal(11000, DataMgr.bagData.GetBagItem(2).cfgId);
        Assert.False(Main.btnAction.gameObject.activeInHierarchy);
    }

    [Fact]
    public void AKillsSkillStoneFliesToTheCounter()
    {
        Kill(Nearest(EnterDungeon(), 1));
        WaitUntil(() => DataMgr.currencyData.skill_page == 1);
        Assert.Equal("1", Main.textSkillPage.text);
    }
}
