/*
 * Rebuilds the ranking list when RankingInfoUpdate arrives, which happens only after
 * RegisterAllEventAndMsg has subscribed. The first event argument picks a role list from
 * DataMgr.RankingData, and the optional second picks the area filter. Each build first destroys
 * every row tracked in recordItems, then instantiates RankingUIPrefab rows under contentRoot. Role
 * None only clears the list, and pair rankings use a separate builder.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankingScrollView : ScrollView {
    public GameObject RankingUIPrefab;

    public List<RankingWindowItem> recordItems;

    /// <summary>
    /// Replaces whatever Unity deserialized into this public field with an empty list, which the
    /// handlers then destroy from and fill.
    /// </summary>
    protected override void Start()
    {
        recordItems = new List<RankingWindowItem>();
    }
    public void RegisterAllEventAndMsg()
    {
        RegisterEvent(EventID.RankingInfoUpdate, UpdateRankingInfo);
    }
    private void UpdateRankingInfo(params object[] args)
    {
        // These are the values used when an argument is null or absent. args[0] is indexed without
        // a length check, so callers must pass at least one argument, even if it is null.
        RecordByRole recordByRole = RecordByRole.None;
        RecordByArea recordByArea = RecordByArea.Chinese;
        if(args[0]!=null)
        {
            recordByRole = (RecordByRole)args[0];
        }
        if(args.Length>1 && args[1] != null)
        {
            recordByArea = (RecordByArea)args[1];
        }
        switch (recordByRole)
        {
            case RecordByRole.None:
                foreach(RankingWindowItem item in recordItems)
                {
                    Destroy(item.gameObject);
                }
                recordItems.Clear();
                break;
            case RecordByRole.warrior:
                List<MPtRankCell> warriorListInfo = DataMgr.RankingData.warriorListInfo;
                CreatRecordItem(warriorListInfo, recordByArea);
                break;
            case RecordByRole.Ranger:
                List<MPtRankCell> rangerListInfo = DataMgr.RankingData.rangerListInfo;
                CreatRecordItem(rangerListInfo, recordByArea);
                break;
            case RecordByRole.Magician:
                List<MPtRankCell> magicianListInfo = DataMgr.RankingData.magicianListInfo;
                CreatRecordItem(magicianListInfo, recordByArea);
                break;
            case RecordByRole.Minister:
                List<MPtRankCell> ministerListInfo = DataMgr.RankingData.ministerListInfo;
                CreatRecordItem(ministerListInfo, recordByArea);
                break;
            case RecordByRole.Ninja:
                List<MPtRankCell> ninjaListInfo = DataMgr.RankingData.ninjaListInfo;
                CreatRecordItem(ninjaListInfo, recordByArea);
                break;
            case RecordByRole.Double :
                // Pair rankings come as MPtRankDoubleCell lists and go to the builder that emits
                // two rows per entry.
                List<MPtRankDoubleCell> doubleListInfo = DataMgr.RankingData.doubleListInfo;
                CreatDoubleRecordItem(doubleListInfo, recordByArea);
                break;
            default:
                break;
        }
    }

    void CreatRecordItem(List<MPtRankCell> rankInfoList,RecordByArea recordByArea)
    {
        foreach (RankingWindowItem item in recordItems)
        {
            Destroy(item.gameObject);
        }
        recordItems.Clear();
        if(rankInfoList!=null)
        {
            // Sorts the given list in place with the element type's own comparison, and rank
            // numbers follow that order.
            rankInfoList.Sort();
            // rank only increases when a row is created, so with Friends it counts friends only.
            // Cells A (friend), B and C (friend) give A rank 1 and C rank 2.
            int rank = 1;
            switch (recordByArea)
            {
                case RecordByArea.Chinese:
                    for (int i = 0; i < rankInfoList.Count; i++)
                    {
                        RankingWindowItem rankingItem = Instantiate(RankingUIPrefab, contentRoot).GetComponent<RankingWindowItem>();
                        rankingItem.SetData(rank++, rankInfoList[i].name, rankInfoList[i].role, rankInfoList[i].takeTime, rankInfoList[i].rankLevel, rankInfoList[i].date);
                        recordItems.Add(rankingItem);
                    }
                    break;
                case RecordByArea.Friends:
                    foreach (MPtRankCell cell in rankInfoList)
                    {
                        // Keeps only cells whose playerKey is a key in the friends dictionary.
                        if (DataMgr.friendsData.dicFriends.ContainsKey(cell.playerKey))
                        {
                            RankingWindowItem rankingItem = Instantiate(RankingUIPrefab, contentRoot).GetComponent<RankingWindowItem>();
                            rankingItem.SetData(rank++, cell.name, cell.role, cell.takeTime, cell.rankLevel, cell.date);
                            recordItems.Add(rankingItem);
                        }
                    }
                    break;
                default:
                    break;
            }

        }
    }

    void CreatDoubleRecordItem(List<MPtRankDoubleCell> doubleList, RecordByArea recordByArea)
    {
        foreach (RankingWindowItem item in recordItems)
        {
            Destroy(item.gameObject);
        }
        recordItems.Clear();
        // Only Chinese builds rows; None, Friends or a null list leave the view empty after the
        // clear above.
        switch (recordByArea)
        {
            case RecordByArea.None:
                break;
            case RecordByArea.Chinese:
                if(doubleList !=null)
                {
                    doubleList.Sort();
                    int rank = 1;
                    foreach (MPtRankDoubleCell cell in doubleList)
                    {
                        // Both players of a pair share one rank, so two entries produce four rows
                        // ranked 1, 1, 2, 2.
                        int ranks = rank++;
                        RankingWindowItem rankingItem = Instantiate(RankingUIPrefab, contentRoot).GetComponent<RankingWindowItem>();
                        rankingItem.SetData(ranks, cell.name1, cell.role1, cell.takeTime, cell.rankLevel, cell.date);
                        recordItems.Add(rankingItem);
                        RankingWindowItem rankingItem1 = Instantiate(RankingUIPrefab, contentRoot).GetComponent<RankingWindowItem>();
                        rankingItem1.SetData(ranks, cell.name2, cell.role2, cell.takeTime, cell.rankLevel, cell.date);
                        recordItems.Add(rankingItem1);
                    }
                }
                break;
            case RecordByArea.Friends:
                break;
            default:
                break;
        }
    }
}
