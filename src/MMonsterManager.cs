/*
 * Keeps the client-side roster of live monsters and ground drops for a dungeon, driven by incoming
 * protocol messages. EnterDungeon registers a handler per message ID. Monster handlers look
 * monsters up by key in monsters and update hp, movement, shots, buffs or death. Drop handlers
 * spawn pooled coins and energy, or instantiate loot and treasure boxes, tracking loot in drops by
 * itemIndex. InitMonster builds monsters from the static MPtMonsterInfos table, and SyncShoot and
 * SyncPosition replay the static shoot and position tables. LeaveDungeon unregisters every
 * handler, destroys the monsters and clears the drops, so the manager can be entered again.
 */
using System;
using MConfig;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class MMonsterManager : MMonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is null until this component's Start has run.
    /// </summary>
    public static MMonsterManager instance;
    /// <summary>
    /// Names of PoolManager pools: the spawn effect pool here, then the gold and energy pickup
    /// pools below.
    /// </summary>
    private static readonly string stringAnimation = "animation";
    private static readonly string stringGold = "gold";
    private static readonly string stringEnergy = "energy";

    public delegate void OnMonsterDeadDelegate();
    /// <summary>
    /// Raised after the killed monster has been removed from monsters, so subscribers reading
    /// GetDicMonster no longer find it.
    /// </summary>
    public event OnMonsterDeadDelegate onMonsterDead;
    public GameObject prefabTreasureBox;
    /// <summary>
    /// Live monsters keyed by their protocol key. InitMonster fills it; the death, kill and delete
    /// handlers and LeaveDungeon empty it.
    /// </summary>
    private Dictionary<int, MMonster> monsters;
    public Transform aniMonsterSpawn;
    public GameObject lootPrefab;
    public Transform prefabGold;
    public Transform prefabEnergy;
    /// <summary>
    /// Instantiated loot keyed by itemIndex, so OnPick can find and destroy the picked item. Pooled
    /// coins and energy are not tracked here.
    /// </summary>
    private Dictionary<int, DropItem> drops = new Dictionary<int, DropItem>();

    private void Start()
    {
        instance = this;
        // Created here rather than at declaration, so any call that touches monsters before Start
        // throws.
        monsters = new Dictionary<int, MMonster>();
        this.Init();
    }

    public void Clear()
    {
        this.monsters.Clear();
    }

    public void Init()
    {
    }

    /// <summary>
    /// Returns the live dictionary itself, so any change a caller makes changes the manager's
    /// roster.
    /// </summary>
    public Dictionary<int, MMonster> GetDicMonster()
    {
        return monsters;
    }

    /// <summary>
    /// Only stops tracking the monster; its GameObject is left in the scene.
    /// </summary>
    public void DeleteMonster(int key)
    {
        monsters.Remove(key);
    }

    private void OnMonsterInit(object proto)
    {
    }

    public void InitMonster()
    {
        // Walks the static MPtMonsterInfos table rather than a passed message. Keys already
        // present are skipped, so calling it again only spawns monsters that are new.
        for (int i = 0, max = MPtMonsterInfos.count; i < max; i++)
        {
            MPsMonsterInfo monsterInfo = MPtMonsterInfos.arrayAttr[i];
            if (monsters.ContainsKey(monsterInfo.key))
                continue;
            // The prefab is loaded from the "monster" bundle by the model_id of the config row for
            // monsterId.
            GameObject prefab = ResourceManager.LoadPrefabFromBundle("monster", Config.new_monster[monsterInfo.monsterId].model_id) as GameObject;
            MMonster monster = GameObject.Instantiate(prefab, new Vector3(monsterInfo.x, monsterInfo.y, 0), Quaternion.identity).GetComponent<MMonster>();
            monster.key = monsterInfo.key;
            monster.hp = monsterInfo.hp;
            monster.id = monsterInfo.monsterId;
            monster.maxHp = monsterInfo.maxHp;
            monster.Init();
            Vector3 screenPosition = MCamera.instance.ca.WorldToViewportPoint(monster.transform.position);
            // Viewport coordinates run from 0 to 1 across the camera view. The spawn effect plays
            // only when the monster is strictly inside it: for example, (0.5, 1.2) is above the
            // top edge and gets no effect.
            if (screenPosition.x > 0f && screenPosition.x < 1f && screenPosition.y > 0f && screenPosition.y < 1f)
            {
                // The effect is placed 0.4 units above the monster's spawn point.
                PoolManager.Pools[stringAnimation].Spawn(aniMonsterSpawn, new Vector3(monsterInfo.x, monsterInfo.y + 0.4f, 0), Quaternion.identity);
            }
            // A key repeated within one table is also skipped, because each monster is added
            // before the next entry is checked.
            monsters.Add(monsterInfo.key, monster);
        }
    }

    private void OnDeleteMonster(object proto)
    {
        MPtDeleteMonster deleteMonster = proto as MPtDeleteMonster;

        // Unknown keys are ignored. The GameObject is destroyed directly, without calling Die.
        if (monsters.ContainsKey(deleteMonster.key))
        {
            GameObject.Destroy(monsters[deleteMonster.key].gameObject);
            monsters.Remove(deleteMonster.key);
        }
    }

    private void OnSyncShoot(object proto)
    {
        MPtMonsterShoot monsterShoot = proto as MPtMonsterShoot;
        // Like SyncShoot, this reads its entries from MPtMonsterShoot's static count and
        // arrayAttr.
        for (int i = 0, max = MPtMonsterShoot.count; i < max; i++)
        {
            MPsMonsterShootAttr monster = MPtMonsterShoot.arrayAttr[i];
            MMonster m;
            // Keys with no tracked monster are skipped, as are entries whose object Unity has
            // already destroyed (which compare equal to null).
            if (monsters.TryGetValue(monster.key, out m) && m != null)
            {
                m.SetNewHp(monster.hp);
                m.GoToPositionAndShoot(monster.position, monster.targetPosition, monster.bulletIndex);
            }
        }
    }

    /// <summary>
    /// Public entry point for replaying the current MPtMonsterShoot table outside the message path.
    /// </summary>
    public void SyncShoot()
    {
        for (int i = 0, max = MPtMonsterShoot.count; i < max; i++)
        {
            MPsMonsterShootAttr monster = MPtMonsterShoot.arrayAttr[i];
            MMonster m;
            if (monsters.TryGetValue(monster.key, out m) && m != null)
            {
                m.SetNewHp(monster.hp);
                m.GoToPositionAndShoot(monster.position, monster.targetPosition, monster.bulletIndex);
            }
        }
    }

    private void SyncPosition(object proto)
    {
    }

    public void SyncPosition()
    {
        // Uses the same lookup rules as SyncShoot, but only updates hp and moves the monster to
        // its position.
        for (int i = 0, max = MPtMonsterSyncPosition.count; i < max; i++)
        {
            MPsMonsterAttr monster = MPtMonsterSyncPosition.arrayAttr[i];
            MMonster m;
            if (monsters.TryGetValue(monster.key, out m) && m != null)
            {
                m.SetNewHp(monster.hp);
                m.GoToPosition(monster.position);
            }
        }
    }

    /// <summary>
    /// MSG_MONSTER_KILLED and MSG_MONSTER_DEAD both run Die and untrack the monster. Only
    /// this path raises onMonsterDead.
    /// </summary>
    private void OnMonsterKilled(object proto)
    {
        MPtMonsterKilled monsterKilled = proto as MPtMonsterKilled;
        MMonster monster;
        // A key that is not in monsters does nothing and raises no event.
        if (monsters.TryGetValue(monsterKilled.key, out monster))
        {
            monster.Die();
            monsters.Remove(monsterKilled.key);
            if (onMonsterDead != null)
            {
                onMonsterDead();
            }
        }
    }

    private void OnMonsterDead(object proto)
    {
        MPtMonsterDead monsterDead = proto as MPtMonsterDead;
        MMonster monster;
        // Die runs before the entry is removed; the GameObject itself is not destroyed here.
        if (monsters.TryGetValue(monsterDead.key, out monster))
        {
            monster.Die();
            monsters.Remove(monsterDead.key);
        }
    }

    /// <summary>
    /// Dispatch by itemId: 2 gold, 3 energy, 6 a skill stone icon only, 1000 to 2000 a
    /// treasure box, 2001 to 3000 loot with quality forced to 4, anything else plain loot.
    /// </summary>
    private void OnDropUpdate(object proto)
    {
        MPtDropUpdate dropUpdate = proto as MPtDropUpdate;
        // Each entry is handled by its itemId alone. Its x and y are world coordinates, used as
        // the spawn point.
        for (int index = 0; index < dropUpdate.list.Count; index++)
        {
            int type = dropUpdate.list[index].itemId;
            // 金币
            if (type == 2)
            {
                // Random.value adds between 0 and 1 unit on each axis, so coins from one point
                // spread over a one-unit square.
                DropGold dg = (PoolManager.Pools[stringGold].Spawn(prefabGold, new Vector3(dropUpdate.list[index].x + UnityEngine.Random.value, dropUpdate.list[index].y + UnityEngine.Random.value), Quaternion.identity)).GetComponent<DropGold>();
                dg.col.enabled = true;
            }
            else if (type == 3)
            {
                DropEnergy de = (PoolManager.Pools[stringEnergy].Spawn(prefabEnergy, new Vector3(dropUpdate.list[index].x + UnityEngine.Random.value, dropUpdate.list[index].y + UnityEngine.Random.value), Quaternion.identity)).GetComponent<DropEnergy>();
                de.col.enabled = true;
            }
            else if (type == 6)
            {
                Sprite icon = ResourceManager.LoadPngFromBundle("icon_currency", 6, null) as Sprite;
                // Spawns no object; the icon flies from the drop's screen position to the skill stones.
                EventManager.CallEvent(EventID.MainWindowFlyToSkillStone, new object[] { icon, MCamera.instance.ca.WorldToScreenPoint(new Vector3(dropUpdate.list[index].x, dropUpdate.list[index].y)) });
            }
            else if (type >= 1000 && type <= 2000)
            {
                // The box is created at the world origin, and this code never moves it.
                TreasureBox box = GameObject.Instantiate(prefabTreasureBox, Vector3.zero, Quaternion.identity).GetComponent<TreasureBox>();
                box.HideMinimap();
                conf_item conf = Config.item[type];
                // Only treasure-box items with a non-zero first param set treasureId. Other boxes
                // keep the prefab's value.
                if (conf.type == (int)ItemType.ITEM_TYPE_TREASURE_BOX && conf.param.Count > 0 && conf.param[0] != 0)
                {
                    // Ranked dungeons pick one of the per-grade params: grade 1 uses param[0] and
                    // grade 3 uses param[2]. Rows with fewer than four params leave treasureId
                    // untouched.
                    if (DataMgr.dungeonData.dungeonType == DungeonType.Rank || DataMgr.dungeonData.dungeonType == DungeonType.RankMul)
                    {
                        if (conf.param.Count >= 4)
                        {
                            box.treasureId = conf.param[(DataMgr.RankingData.currentGrade - 1)];
                            box.SetBoxRate(DataMgr.RankingData.currentGrade);
                        }
                    }
                    else
                    {
                        box.treasureId = conf.param[0];
                    }
                }
                // BoxGuide runs for every box, whether or not treasureId was set.
                box.BoxGuide();
            }
            else if (type > 2000 && type <= 3000)
            {
                Vector3 position = new Vector3(dropUpdate.list[index].x, dropUpdate.list[index].y);
                DropItem item = GameObject.Instantiate(lootPrefab, position, Quaternion.identity).GetComponent<DropItem>();
                // The message entry is changed in place, so the stored info and any other holder
                // of that entry see quality 4.
                dropUpdate.list[index].quality = 4;
                item.info = dropUpdate.list[index];
                item.SetIcon();
                // Add throws if itemIndex is already tracked, which stops the handling of the rest
                // of the list.
                drops.Add(dropUpdate.list[index].itemIndex, item);
            }
            else
            {
                Vector3 position = new Vector3(dropUpdate.list[index].x, dropUpdate.list[index].y);
                DropItem item = GameObject.Instantiate(lootPrefab, position, Quaternion.identity).GetComponent<DropItem>();
                item.info = dropUpdate.list[index];
                item.SetIcon();
                drops.Add(dropUpdate.list[index].itemIndex, item);
            }
        }
    }

    private void OnDropGold(object proto)
    {
        MPtDropGold dropGold = proto as MPtDropGold;
        // Spawns count coins at one point, each offset by up to one unit on x and y. A count of 0
        // spawns none.
        for (int index = 0; index < dropGold.count; index++)
        {
            DropGold dg = (PoolManager.Pools[stringGold].Spawn(prefabGold, new Vector3(dropGold.x + UnityEngine.Random.value, dropGold.y + UnityEngine.Random.value), Quaternion.identity)).GetComponent<DropGold>();
            dg.col.enabled = true;
        }
    }

    private void OnDropCola(object proto)
    {
        MPtDropCola dropCola = proto as MPtDropCola;
        Vector3 position = new Vector3(dropCola.x, dropCola.y);
        DropItem item = GameObject.Instantiate(lootPrefab, position, Quaternion.identity).GetComponent<DropItem>();
        // Cola drops arrive without an entry, so one is built with itemId 100 and quality 0. It is
        // stored in both drops and the bag's dicDrop under the same index.
        MPsDropInfo info = new MPsDropInfo();
        info.itemId = 100;
        info.itemIndex = dropCola.index;
        info.x = dropCola.x;
        info.y = dropCola.y;
        info.quality = 0;
        item.info = info;
        item.SetIcon();
        drops.Add(dropCola.index, item);
        // A repeated index throws at whichever of the two Adds already holds it.
        DataMgr.bagData.dicDrop.Add(dropCola.index, info);
    }

    private void OnPick(object proto)
    {
        MPtPick pick = proto as MPtPick;

        // The pick is still reported when the item is not tracked; only the message is shown then.
        if (drops.ContainsKey(pick.itemIndex))
        {
            drops[pick.itemIndex].DestroyDropItem();
            drops.Remove(pick.itemIndex);
        }
        // Key 0 shows text 100 and item id 100, the itemId that OnDropCola gives its drops. Any
        // other key must exist in DataMgr.itemData.items, which supplies the name text and itemId.
        if (pick.itemKey == 0)
        {
            EventManager.CallEvent(EventID.ShowMessage, new object[] { Singleton<LanguageHelper>.Instance.GetText(100), pick.itemKey, 100 });
        }
        else
        {
            EventManager.CallEvent(EventID.ShowMessage, new object[] { Singleton<LanguageHelper>.Instance.GetText(Config.item[DataMgr.itemData.items[pick.itemKey].itemId].name), pick.itemKey, DataMgr.itemData.items[pick.itemKey].itemId });
        }
    }

    private void ClearDrops()
    {
        foreach (KeyValuePair<int, DropItem> item in drops)
        {
            item.Value.DestroyDropItem(false);
        }
        drops.Clear();
        // Pooled coins and energy are returned in bulk; the loop above handles the instantiated loot.
        PoolManager.Pools[stringGold].DespawnAll();
        PoolManager.Pools[stringEnergy].DespawnAll();
    }

    private void OnMonsterBuff(object proto)
    {
        MPtMonsterBuff monsterBuff = proto as MPtMonsterBuff;
        MMonster monster;
        // buffType is cast straight to BuffType, so its numeric value must match the enum.
        if (monsters.TryGetValue(monsterBuff.key, out monster) && monster != null)
        {
            monster.AddBuff((BuffType)monsterBuff.buffType, monsterBuff.buffTime);
        }
    }

    /// <summary>
    /// Unhooks only the info, position and shoot messages. Death, kill, drop, pick, buff and delete
    /// messages keep arriving until LeaveDungeon.
    /// </summary>
    public void StopMonsters()
    {
        this.RemoveMsg(ProtoID.MSG_MONSTER_INFO, this.OnMonsterInit);
        this.RemoveMsg(ProtoID.MSG_SYNC_MONSTER_POSITION, this.SyncPosition);
        this.RemoveMsg(ProtoID.MSG_MONSTER_SHOOT, this.OnSyncShoot);
    }

    public void LeaveDungeon()
    {
        // Unregistering first means messages that arrive after leaving no longer reach these
        // handlers.
        this.RemoveAllMsg();
        OtherPlayerIndicatorManager.instance.TreasureGuidReset();
        List<int> keys = new List<int>(this.monsters.Keys);
        foreach (int id in keys)
        {
            MMonster monster;
            if (monsters.TryGetValue(id, out monster) && monster != null)
            {
                GameObject.Destroy(monster.gameObject);
            }
        }
        // Clears every entry, including any whose object was already destroyed and so was skipped
        // above.
        this.monsters.Clear();
        ClearDrops();
    }

    public void EnterDungeon()
    {
        // These three are the same registrations that StopMonsters removes. The rest stay until
        // LeaveDungeon calls RemoveAllMsg.
        this.RegisterMsg(ProtoID.MSG_MONSTER_INFO, this.OnMonsterInit);
        this.RegisterMsg(ProtoID.MSG_SYNC_MONSTER_POSITION, this.SyncPosition);
        this.RegisterMsg(ProtoID.MSG_MONSTER_SHOOT, this.OnSyncShoot);

        this.RegisterMsg(ProtoID.MSG_MONSTER_DEAD, this.OnMonsterDead);
        this.RegisterMsg(ProtoID.MSG_MONSTER_KILLED, this.OnMonsterKilled);
        this.RegisterMsg(ProtoID.MSG_DROP_UPDATE, this.OnDropUpdate);
        this.RegisterMsg(ProtoID.MSG_PICK, this.OnPick);
        this.RegisterMsg(ProtoID.MSG_DELETE_MONSTER, this.OnDeleteMonster);
        this.RegisterMsg(ProtoID.MSG_MONSTER_BUFF, this.OnMonsterBuff);
        this.RegisterMsg(ProtoID.MSG_DROP_GOLD, this.OnDropGold);
        this.RegisterMsg(ProtoID.MSG_DROP_COLA, this.OnDropCola);

    }
}
