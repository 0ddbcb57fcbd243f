/*
 * Runs a monster's scripted behaviour from a MyTreeAsset. ParseAsset groups the asset's elements
 * into hp phases: each depth-0 element opens a phase keyed by its hp, and deeper elements become
 * that phase's timeline steps. It then sorts the hp keys from high to low. StartAi plays the
 * phases in that order and loops: StartHp picks the next phase, and StartTimeline runs its steps
 * one after another on timers, firing repeated bullets and skill animations. GenerateData flattens
 * the same parse into a delimited string.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

[AddComponentMenu("Monster/LocalAi")]
public class MonsterLocalAi : MMonoBehaviour
{
    public MyTreeAsset monsterAi;
    [Range(0f, 100f)]
    public float currentHp;

    /// <summary>
    /// Timeline steps for each phase, keyed by hp. hpList holds the same keys, sorted in descending
    /// order by ParseAsset.
    /// </summary>
    Dictionary<float, List<MyTreeElement>> parsedAi = new Dictionary<float, List<MyTreeElement>>();
    List<float> hpList = new List<float>();
    MMonster monster;

    public string GenerateData()
    {
        ParseAsset();

        // Phases are joined by ~, and each begins with hp^. Steps within a phase are joined by |,
        // and each step's eight fields by a backtick. For example, phases 100 and 50 give
        // 100^step|step~50^step.
        string value = string.Empty;
        for (int i = 0; i < hpList.Count; i++)
        {
            if (i == 0)
            {
                value += hpList[i].ToString() + "^";
            }
            else
            {
                value += "~" + hpList[i].ToString() + "^";
            }
            List<MyTreeElement> timeline = parsedAi[hpList[i]];
            for (int j = 0; j < timeline.Count; j++)
            {
                MyTreeElement element = timeline[j];
                if (j == 0)
                {
                    value += element.time + "`" + ((int)element.moveType).ToString() + "`" + element.speed + "`" + element.changeDirectionTime + "`" + element.distance + "`" + element.bulletId + "`" + element.bulletInterval + "`" + element.skillId;
                }
                else
                {
                    value += "|" + element.time + "`" + ((int)element.moveType).ToString() + "`" + element.speed + "`" + element.changeDirectionTime + "`" + element.distance + "`" + element.bulletId + "`" + element.bulletInterval + "`" + element.skillId;
                }
            }
        }
        Debug.Log(value);
        return value;
    }

    void ParseAsset()
    {
        // With no asset assigned, the previous parse is kept unchanged.
        if (monsterAi == null)
        {
            Debug.LogError("没有指定ai！！！！！");
            return;
        }
        Debug.Log(monsterAi.name);
        parsedAi.Clear();
        hpList.Clear();

        float currentHp = 0f;
        bool firstAdd = false;
        foreach (MyTreeElement ele in monsterAi.treeElements)
        {
            // Depth -1 elements are skipped. A deeper element that appears before any depth-0
            // element indexes a missing phase 0 and throws.
            if (ele.depth == -1)
                continue;
            if (ele.depth == 0)
            {
                currentHp = ele.hp;
                firstAdd = true;
                List<MyTreeElement> newList = new List<MyTreeElement>();
                parsedAi[currentHp] = newList;
                // A repeated hp still replaces the earlier phase's list with the new empty one, so
                // only the later phase's steps remain under that hp.
                if (hpList.Contains(currentHp))
                {
                    Debug.LogError("重复的血量！！！！！！");
                }
                else
                    hpList.Add(currentHp);
            }
            else
            {
                if (firstAdd)
                    firstAdd = false;
                parsedAi[currentHp].Add(ele);
            }
        }

        foreach (KeyValuePair<float, List<MyTreeElement>> kvp in parsedAi)
        {
            if (kvp.Value.Count == 0)
            {
                Debug.LogError(kvp.Key.ToString() + "没有时间轴！！！！！！");
            }
        }

        // The negated comparison sorts in descending order: [50, 100, 20] becomes [100, 50, 20].
        hpList.Sort(
            delegate (float x, float y) {
                return -(x.CompareTo(y));
            }
            );
    }

    public void StopAi()
    {
        CancelAllDelay();
    }

    public void StartAi()
    {
        monster = base.gameObject.GetComponentInChildren<MMonster>();
        if (monster == null)
        {
            Debug.LogError("没有monster！！！！！");
            return;
        }
        monster.InitMonsterLocalAi();
        ParseAsset();
        // Both indices are reset, so play starts at the highest-hp phase and its first step.
        timelineIndex = 0;
        hpIndex = 0;
        StartHp();
    }

    int timelineIndex;
    int hpIndex;

    List<MyTreeElement> currentTimeline;
    List<MyTreeElement> shootCacheTimeline;
    int shootCacheIndex;

    void StartHp()
    {
        // Wraps after the last phase, so phases repeat in order without end. An empty hpList makes
        // hpList[0] throw.
        if (hpIndex >= hpList.Count)
        {
            hpIndex = 0;
        }
        currentTimeline = parsedAi[hpList[hpIndex]];
        hpIndex += 1;
        CancelAllDelay();
        StartTimeline();
    }

    void StartTimeline()
    {
        // Finishing a phase's steps moves on to the next phase. If no phase has any steps, StartHp
        // and StartTimeline call each other without end.
        if (timelineIndex >= currentTimeline.Count)
        {
            timelineIndex = 0;
            StartHp();
            return;
        }
        CancelAllDelay();
        // Copied because timelineIndex is advanced below before the delayed callbacks run, and
        // those callbacks must refer to this step.
        int index = timelineIndex;
        if (currentTimeline[timelineIndex].bulletInterval != 0 && currentTimeline[timelineIndex].bulletId != 0)
        {
            // The interval is in milliseconds: 250 fires shots at 0.25 s, 0.5 s and so on, until
            // the next step's CancelAllDelay.
            DelayRepeat(currentTimeline[timelineIndex].bulletInterval / 1000f, currentTimeline[timelineIndex].bulletInterval / 1000f, delegate () {
                Shoot(currentTimeline, index);
            });
        }

        if ((int)currentTimeline[timelineIndex].skillAnimationIndex != 0)
        {
            // The trigger name is the animation index as text, so 3 sets trigger "3". The skill
            // bullet fires after skillPrepareTime milliseconds.
            monster.animator.SetTrigger(((int)currentTimeline[timelineIndex].skillAnimationIndex).ToString());
            Delay(currentTimeline[timelineIndex].skillPrepareTime / 1000f, delegate () {
                Debug.Log(currentTimeline[index].skillAnimationIndex.ToString() + "!!!!!");
                if (currentTimeline[index].skillBulletId != 0)
                {
                    monster.Shoot(Vector3.zero, Vector3.one, (ushort)currentTimeline[index].skillBulletId);
                }
            });
        }

        // The step lasts |time| milliseconds, so -1500 and 1500 both give 1.5 s; then the next
        // step starts.
        Delay(Mathf.Abs(currentTimeline[timelineIndex].time) / 1000f, delegate () { StartTimeline(); });
        timelineIndex += 1;
    }

    void Shoot(List<MyTreeElement> timeline, int index)
    {
        if (timeline[index].bulletId != 0)
        {
            monster.Shoot(Vector3.zero, Vector3.one, (ushort)timeline[index].bulletId);
        }
    }
}
