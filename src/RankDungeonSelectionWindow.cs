/*
 * Lists the ranked dungeon levels. Each open clears the old rows, sorts the level list and adds
 * one RankDungeonBar per level, passing the best level and friend key. It then moves the scrollbar
 * toward the best level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MConfig;
public class RankDungeonSelectionWindow : UIWindowBase
{
    public MButton btnClose;
    public GameObject barPrefab;
    public Transform contentRoot;
    public Scrollbar rankDungeonScrollbar;
    public GameObject onMatchRoot;
    public MButton btnCancelMatch;
    int friendKey;

    private void Awake()
    {
        btnClose.onClickUp += OnCloseBtnClick;
    }

    public override void OnOpen(params object[] args)
    {

        // args[0] must be a DungeonMode and args[1] a boxed int friend key; with no args, the rows
        // enter alone.
        if (args.Length > 0)
        {
            DungeonMode dungeonMode = (DungeonMode)args[0];
            friendKey = (int)args[1];
        }
        else
        {
            friendKey = 0;
        }

        TransformHelper.DestroyChildren(contentRoot);
        List<int> rankLevelList = DataMgr.RankingData.rankDungeonListInfo;
        rankLevelList.Sort();

        int bestLevel = DataMgr.RankingData.bestLevel;
        float count = DataMgr.RankingData.rankDungeonListInfo.Count;
        foreach (var item in rankLevelList)
        {
            GameObject bar = Instantiate(barPrefab, contentRoot);
            RankDungeonBar dungeonBar = bar.GetComponent<RankDungeonBar>();
            dungeonBar.SetData(item, bestLevel,friendKey);
        }
        // With 10 levels and bestLevel 5, this gives 1 - 0.1 × 2 = 0.8 for the scrollbar value.
        float value = 1 - 1.0f / count * (bestLevel - 3);
        rankDungeonScrollbar.value = value;   
    }

    void OnCloseBtnClick(GameObject o)
    {
        Close();
    }

    public void Close()
    {
        UIMixedManager.CloseUIWindow(this);
    }
}
