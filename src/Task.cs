/*
 * Task holds one task's requirement units as parallel lists indexed by unit: accepted ids, needed
 * count and unit type. The constructor builds these lists from config. Monster tasks take their
 * progress counts from the given progress list, while other tasks count matching bag entries, and
 * then the constructor sets the initial finished state. Kills raise the counts, send an update and
 * show a tip, and a unit's id set is cleared once it is done so later kills no longer match it.
 * Item tasks also track chosen locations per unit, and CanItemTypeTaskFinish compares those
 * against the needed counts.
 */
using System.Collections.Generic;
using MConfig;
using UnityEngine;

public class Task
{
    public int taskId;
    public int type;
    public bool isSpecial = false;
    public bool isFinished = false;
    public bool isRewarded = false;
    // 任务拥有的物品 列表 列表中第i个物品的id集合 
    public List<HashSet<int>> itemIds = new List<HashSet<int>>();
    // 列表中第i个物品需要数量
    public List<int> needItemCounts = new List<int>();
    //id集合 的类型
    public List<int> unitTypeList = new List<int>();
    // 列表中第i个物品已收集的数量
    public Dictionary<int, int> finishedCounts = new Dictionary<int, int>();
    /// <summary>
    /// Keys run 0 to unit count minus 1, each with an empty list, filled at the end of the
    /// constructor.
    /// </summary>
    public Dictionary<int, List<int>> chosenLocations = new Dictionary<int, List<int>>();

    public int gold;
    public int diamond;
    public int stone;
    public int skill_page;

    public Task(int taskId, List<MPsTaskUnit> progress)
    {
        conf_task task = Config.task[taskId];

        this.taskId = task.id;
        this.type = task.type;
        // Progress must hold at least one entry, because isSpecial is read from the first one.
        this.isSpecial = progress[0].isSpecial;

        List<conf_unit_task> itemslist = task.items;
        foreach (conf_unit_task unit in itemslist)
        {
            var set = new HashSet<int>();
            foreach (int id in unit.ids)
                set.Add(id);
            itemIds.Add(set);
            needItemCounts.Add(unit.count);
            unitTypeList.Add(unit.type);
        }

        if (task.type == TaskItemType.Monster)
        {
            for (int index = 0; index < progress.Count; index++)
            {
                var unit = progress[index];
                // unit.index is a position in the unit lists. For example, need 5 with a stored
                // count of 5 clears that unit's id set.
                finishedCounts[unit.index] = unit.count;
                if (unit.count == needItemCounts[unit.index])
                    itemIds[unit.index].Clear();
            }
        }
        else
        {
            // Counts for non-monster tasks come from the bag, so the counts in progress are not
            // used.
            finishedCounts = GetFinishedItemCount();
        }

        gold = task.gold;
        stone = task.stone;
        diamond = task.diamond;
        skill_page = task.skill_page;

        // 检测一开始是否已完成任务
        if (type == TaskItemType.Item)
        {
            // Only Item tasks check the bag. Every other type, LevelComplete included, checks
            // finishedCounts, which needs an entry for each unit index.
            if (HasFinishedCollectingItems())    // 检测收集物品类任务完成情况
                isFinished = true;
            else
                isFinished = false;
        }
        else
        {
            if (HasKilledEnoughMonsters())  // 检测击杀怪物类任务完成情况
                isFinished = true;
            else
                isFinished = false;
        }

        for (int i = 0; i < itemIds.Count; i++)
        {
            chosenLocations[i] = new List<int>();
        }
    }

    // 从任务中移除已完成的部分
    public void RemoveFinishedTask(List<MPsTaskUnit> finishedIndexes)
    {
        // The server's count overwrites the local one. The id set is cleared only when the count
        // equals the need exactly.
        for (int i = 0; i < finishedIndexes.Count; i++)
        {
            var unit = finishedIndexes[i];
            int l = unit.index;
            int count = unit.count;
            if (needItemCounts[l] == count)
            {
                itemIds[l].Clear();
            }
            finishedCounts[l] = count;
        }
    }

    // 处理击杀怪物
    public void HandleKillingMonster(int monsterId)
    {
        HashSet<int> currentItemIdSet = null;
        for (int i = 0; i < itemIds.Count; i++)
        {
            currentItemIdSet = itemIds[i];
            // One monster id can sit in several units, and each matching unit is counted in the
            // same call.
            if (currentItemIdSet.Contains(monsterId))    // 如果击杀目标列表中包含所击杀怪物
            {
                // The count is raised, and the update sent with the task id and unit index, only
                // when the unit already has an entry.
                if (finishedCounts.ContainsKey(i))
                {
                    ++finishedCounts[i];
                    MPtTaskUpdate.Send(MProtocolManager.SendByteBuffer, taskId, i);

                    ShowTaskTip(i, finishedCounts[i], needItemCounts[i]);
                }

                // With a need of 3, the third kill makes the count 3 and clears the set, so
                // further kills of that monster stop counting for this unit.
                if (finishedCounts[i] >= needItemCounts[i])
                {
                    itemIds[i].Clear();
                    if (HasKilledEnoughMonsters())
                        isFinished = true;
                }
            }
        }
    }

    void ShowTaskTip(int i, int count, int needCount)
    {
        //TaskTipWindow 全局window
        TaskTipWindow tipwin = UIMixedManager.ShowUI("TaskTipWindow") as TaskTipWindow;

        conf_task task = Config.task[taskId];
        conf_unit_task unit = task.items[i];

        Sprite icon;
        string str;
        // Specific units take the icon and name from the first id's monster config. Other types
        // use a dungeon icon and a text lookup keyed by the unit type itself.
        if (unit.type == TaskUnitType.Specific)
        {
            conf_new_monster con_monster = Config.new_monster[unit.ids[0]];
            icon = ResourceManager.LoadPngFromBundle("icon_monster", con_monster.model_id) as Sprite;
            str = Singleton<LanguageHelper>.Instance.GetText(con_monster.name);
        }
        else
        {
            icon = ResourceManager.LoadPngFromBundle("dungeon", GetDungeonIconId(unit.type)) as Sprite;
            str = Singleton<LanguageHelper>.Instance.GetText(unit.type);
        }
        // When ShowUI returns no TaskTipWindow, the window is opened with these values; otherwise
        // the shown window is refreshed.
        if (tipwin == null)
        {
            UIMixedManager.OpenUIWindow("TaskTipWindow", null, icon, str, count, needCount);
        }
        else
        {
            tipwin.Refresh(icon, str, count, needCount);
        }
    }

    public bool HasFinishedCollectingItems()
    {
        // The bag is read once per call and reused for every unit.
        var itemIdList = DataMgr.bagData.GetAllItemIdInBag();
        for (int i = 0; i < itemIds.Count; i++)
        {
            HashSet<int> idset = itemIds[i];
            int sum = 0;
            for (int j = 0; j < itemIdList.Count; j++)
            {
                int itemId = itemIdList[j];
                if (idset.Contains(itemId))
                {
                    ++sum;
                }
            }

            // Each matching bag entry counts once, and the sum must reach at least the need. For
            // example, a need of 3 with 2 matching entries returns false.
            if (sum < needItemCounts[i])
                return false;
        }
        return true;
    }

    public bool HasKilledEnoughMonsters()
    {
        // This returns false as soon as any unit is short of its need.
        for (int i = 0; i < needItemCounts.Count; i++)
        {
            if (finishedCounts[i] < needItemCounts[i])
                return false;
        }
        return true;
    }

    // 返回需要数量就是拥有数量的物品
    public Dictionary<int, int> GetFinishedItemCount()
    {
        // This counts the same way as HasFinishedCollectingItems but returns the sums per unit.
        // For example, set {7,8} with bag [7,7,9] gives 2.
        var itemIdList = DataMgr.bagData.GetAllItemIdInBag();
        Dictionary<int, int> result = new Dictionary<int, int>();
        for (int i = 0; i < itemIds.Count; i++)
        {
            HashSet<int> idset = itemIds[i];
            int sum = 0;
            for (int j = 0; j < itemIdList.Count; j++)
            {
                int itemId = itemIdList[j];
                if (idset.Contains(itemId))
                {
                    ++sum;
                }
            }

            result[i] = sum;
        }

        return result;
    }

    public void ClearChooseData()
    {
        foreach (var item in chosenLocations)
        {
            // Only the lists are emptied and the keys stay, so the dictionary is not modified
            // during enumeration.
            chosenLocations[item.Key].Clear();
        }
    }

    public bool CanItemTypeTaskFinish()
    {
        // The loop relies on keys 0 to Count-1 existing, as the constructor creates them. A need
        // of 2 with one chosen location returns false.
        for (int i = 0; i < chosenLocations.Count; i++)
        {
            var location = chosenLocations[i];
            int c = location.Count;
            if (c < needItemCounts[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Unit types 250–257 (Level1–8) and 258–265 (MultiLevel1–8) both map to icons 1–8 in order;
    /// for example, 259 gives 2. Any other type falls back to 1.
    /// </summary>
    int GetDungeonIconId(int type)
    {
        int iconId = 1;
        switch (type)
        {
            case 250:
                iconId = 1;
                break;
            case 251:
                iconId = 2;
                break;
            case 252:
                iconId = 3;
                break;
            case 253:
                iconId = 4;
                break;
            case 254:
                iconId = 5;
                break;
            case 255:
                iconId = 6;
                break;
            case 256:
                iconId = 7;
                break;
            case 257:
                iconId = 8;
                break;
            case 258:
                iconId = 1;
                break;
            case 259:
                iconId = 2;
                break;
            case 260:
                iconId = 3;
                break;
            case 261:
                iconId = 4;
                break;
            case 262:
                iconId = 5;
                break;
            case 263:
                iconId = 6;
                break;
            case 264:
                iconId = 7;
                break;
            case 265:
                iconId = 8;
                break;

        }
        return iconId;
    }
}
