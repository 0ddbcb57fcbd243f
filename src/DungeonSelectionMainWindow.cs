/*
 * Entry menu for the dungeon types. The single and multi buttons open DungeonSelectionWindow in
 * the matching mode and set its match mask through the SetSelectMaskState event. The ranked button
 * opens the ranked selection window only once the player level reaches MConstant 60. OnOpen also
 * saves the current level and experience as the before-battle values.
 */
using UnityEngine;
using UnityEngine.UI;

[XLua.LuaCallCSharp]
public class DungeonSelectionMainWindow : UIWindowBase
{
    public Animator animatorSngle;
    public Animator animatorMulti;
    public Animator animatorRank;
    public MButton btnSingle;
    public MButton btnMulti;
    public MButton btnLock;
    public Text txtSingle;
    public Text txtMulti;
    public Text txtLock;

    private bool isOpenRankDungeon = false;
    void Awake()
    {
        btnLock.needScaleDown = false ;
        btnSingle.onSingleClickCallback += OnSingleClick;
        btnMulti.onSingleClickCallback += OnMultiClick;
        btnLock.onClickUp += OnRankClick;

        txtSingle.text = "单人副本";
        txtMulti.text = "多人副本";
    }

    public override void OnOpen(object[] args)
    {
        animatorSngle.SetTrigger("single");
        animatorMulti.SetTrigger("multi");
        
        // Overwritten on every open, so these hold the values from the moment this menu was last
        // shown.
        DataMgr.playerData.lvBeforeBattle = DataMgr.playerData.lv;
        DataMgr.playerData.expBeforeBattle = DataMgr.playerData.exp;
        // The unlock is decided on each open, so a level gained while the menu was closed shows up
        // the next time it opens.
        if (DataMgr.playerData.lv >= MConstant.GetConstant(60))
        {
            txtLock.text = "秘境副本";
            animatorRank.SetTrigger("rank");
            isOpenRankDungeon = true;
        }
        else
        {
            txtLock.text = string.Format("秘境副本(等级{0}解锁)", MConstant.GetConstant(60));
            
            isOpenRankDungeon = false;
        }
    }

    public void Close()
    {
        UIMixedManager.CloseUIWindow(this);
    }

    void OnSingleClick(GameObject go)
    {
        UIMixedManager.OpenUIWindow<DungeonSelectionWindow>(null, new object[] { DungeonMode.Single });
        // Single mode always clears the mask; multi mode below follows MatchManager.isMatching.
        EventManager.CallEvent(EventID.SetSelectMaskState, new object[] { false });//取消匹配灰色状态
    }

    void OnMultiClick(GameObject go)
    {
        UIMixedManager.OpenUIWindow<DungeonSelectionWindow>(null, new object[] { DungeonMode.Multiple });
        if (MatchManager.instance.isMatching)
        {
            EventManager.CallEvent(EventID.SetSelectMaskState, new object[] { true });
        }
        else
        {
            EventManager.CallEvent(EventID.SetSelectMaskState, new object[] { false });
        }
    }

    void OnRankClick(GameObject go)
    {
        // Below the unlock level the button does nothing.
        if (isOpenRankDungeon)
        {
            UIMixedManager.OpenUIWindow<RankDungeonSelectionWindow>();
        }
    }
}
