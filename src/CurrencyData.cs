/*
 * Holds the player's gold, skill pages, diamonds and stones behind read-only properties. The init
 * message sets all four values and gold updates overwrite gold. Each change raises CurrencyChange
 * so that listeners read the values again.
 */
using UnityEngine;

public class CurrencyData : MObject, IMData
{
    private int _gold;
    private int _skill_page;
    private int _diamond;
    private int _stone;
    public CurrencyData()
    {
        RegisterMsg(ProtoID.MSG_CURRENCY_INIT, OnCurrencyGet);
        RegisterMsg(ProtoID.MSG_CURRENCY_GOLD_UPDATE, OnGoldUpdate);
    }

    public int gold
    {
        get { return _gold; }
    }
    public int skill_page
    {
        get { return _skill_page; }
    }
    public int diamond
    {
        get { return _diamond; }
    }
    public int stone
    {
        get { return _stone; }
    }
    private void OnCurrencyGet(object p)
    {
        MPtCurrencyInit pro = p as MPtCurrencyInit;
        _gold = pro.gold;
        _skill_page = pro.skillPage;
        _diamond = pro.diamond;
        _stone = pro.stone;
        // One CurrencyChange event covers all four values.
        EventManager.CallEvent(EventID.CurrencyChange);
    }

    //金币更新
    private void OnGoldUpdate(object p)
    {
        MptCurrencyGoldUpdate msg = p as MptCurrencyGoldUpdate;
        // The server value replaces gold outright, overriding any ChangeGold adjustment made
        // since.
        _gold = msg.gold;
        EventManager.CallEvent(EventID.CurrencyChange);
    }

    /// <summary>
    /// Adjusts gold locally by a signed amount with no range check: 100 with g = -30 leaves 70.
    /// </summary>
    public void ChangeGold(int g) {
        _gold += g;
        EventManager.CallEvent(EventID.CurrencyChange);
    }

    /// <summary> 清空数据(必须把所有数据清空 并且注销事件)
    /// <para>切换角色 重登账号需要调用</para> 
    /// </summary> 
    public void ClearData()
    {
        RemoveAllEventAndMsg();
    }
}
