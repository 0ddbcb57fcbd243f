/*
 * Tracks which costume ids the local player wears and which ones they have unlocked. The worn list
 * comes from the player-init message and from later costume-update messages. The unlocked list is
 * rebuilt or extended through events raised elsewhere, each carrying a List<int> as its first
 * argument.
 */
using System.Collections.Generic;
using MConfig;

public class CostumeData : MObject, IMData
{
    int roleID;
    public Dictionary<int, conf_costume> dicCurrent = new Dictionary<int, conf_costume>();
    // 当前衣服列表
    public List<int> currentCostumeList = new List<int>();
    // 当前角色拥有的时装列表
    public List<int> unlockedCostumeList = new List<int>();
    public CostumeData()
    {

        RegisterMsg(ProtoID.MSG_INIT_PLAYER, OnPlayerInit);
        RegisterMsg(ProtoID.MSG_CURRENT_COSTUME_UPDATE, OnPlayerCostumeUpdate);

        EventManager.RegisterEvent(EventID.CostumeUnlockedRefresh, InitUnlockedList);
        EventManager.RegisterEvent(EventID.CostumeUnlockedInsert, InsertUnlockedList);
    }
    /// <summary> 清空数据(必须把所有数据清空 并且注销事件)
    /// <para>切换角色 重登账号需要调用</para> 
    /// </summary> 
    public void ClearData()
    {
        RemoveAllEventAndMsg();
    }

    private void InitUnlockedList(params object[] args)
    {
        List<int> arrCostumes = (List<int>)args[0];
        // Copies the event's list, so later changes to the caller's list do not reach
        // unlockedCostumeList.
        unlockedCostumeList = new List<int>(arrCostumes);
    }
    private void InsertUnlockedList(params object[] args)
    {
        List<int> arrCostumes = (List<int>)args[0];
        // Skips ids already present, so inserting {3,4} into {1,3} gives {1,3,4}.
        foreach (var i in arrCostumes)
        {
            if (!unlockedCostumeList.Contains(i))
            {
                unlockedCostumeList.Add(i);
            }
        }
    }

    void OnPlayerInit(object proto)
    {
        MPtPlayerInit msg = (MPtPlayerInit)proto;
        currentCostumeList = new List<int>(msg.listCostumeIds);
    }
    void OnPlayerCostumeUpdate(object proto)
    {

        MPtPlayerCostume msg = (MPtPlayerCostume)proto;
        // Updates for other players come through this same message and are ignored.
        if (DataMgr.playerData.playerKey != msg.key) {
            return;
        }
        currentCostumeList = new List<int>(msg.idList);
    }
}
