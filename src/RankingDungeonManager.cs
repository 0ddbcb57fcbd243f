/*
 * Handles RankingDungeonInfoUpdate only in Rank or RankMul dungeons, opening RankDungeonWindow
 * with a countdown. The countdown is lastCountDown when the dungeon data marks a boss dungeon and
 * countDownMax otherwise; other dungeon types ignore the event. Start both sets the static
 * instance and subscribes, so no update is handled before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingDungeonManager : MMonoBehaviour
{

    public static RankingDungeonManager instance;
    // Use this for initialization
    void Start()
    {
        instance = this;
        RegisterEvent(EventID.RankingDungeonInfoUpdate, OnRankingDungeonInfoUpdate);
    }
    void OnRankingDungeonInfoUpdate(params object[] args)
    {
        if (DataMgr.dungeonData.dungeonType == DungeonType.Rank || DataMgr.dungeonData.dungeonType == DungeonType.RankMul)
        {
            float lastCountDown = DataMgr.RankingData.lastCountDown;
            float countDownMax = DataMgr.RankingData.countDownMax;
            if (IsInBossDungeon())
            {
                UIMixedManager.OpenUIWindow<RankDungeonWindow>(null, lastCountDown);
            }
            else
            {
               UIMixedManager.OpenUIWindow<RankDungeonWindow>(null, countDownMax);
            }
        }
    }
    public bool IsInBossDungeon()
    {
        return DataMgr.dungeonData.isBoss;
    }
}
