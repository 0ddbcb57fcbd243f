/*
 * IMData is the reset hook shared by the client data stores. DataMgr.InitData creates one store of
 * each kind, exposes each through a static property and also registers it in dicData under its
 * runtime class name. ClearAllData calls ClearData on every registered store. InitData must run
 * before the properties are read. Calling it again empties the dictionary and replaces every store
 * with a new instance.
 */
using System.Collections.Generic;

public interface IMData
{
    void ClearData();
}

public static class DataMgr
{
    public static PlayerData playerData { get; private set; }
    public static BagData bagData { get; private set; }
    public static ItemData itemData { get; private set; }
    public static CurrencyData currencyData { get; private set; }
    public static CostumeData costumeData { get; private set; }
    public static DungeonData dungeonData { get; private set; }
    public static RankingData RankingData { get; private set; }
    public static WeaponEnergyRecoverData energyRecoverData { get; private set; }
    public static FriendsData friendsData { get; private set; }

    /// <summary>
    /// Keyed by the class name, for example "PlayerData", so each store class can appear only once.
    /// </summary>
    public static Dictionary<string, IMData> dicData = new Dictionary<string, IMData>();

    public static void InitData()
    {
        dicData.Clear();

        AddData(playerData = new PlayerData());
        AddData(bagData = new BagData());
        AddData(itemData = new ItemData());
        AddData(currencyData = new CurrencyData());
        AddData(costumeData = new CostumeData());
        AddData(dungeonData = new DungeonData());
        AddData(RankingData = new RankingData());
        AddData(energyRecoverData = new WeaponEnergyRecoverData());
        AddData(friendsData = new FriendsData());
    }

    private static void AddData(IMData data)
    {
        string key = data.GetType().Name;
        // Dictionary.Add throws on a duplicate key. The Clear at the start of InitData is what
        // lets it be called more than once.
        dicData.Add(key, data);
    }

    public static void ClearAllData()
    {
        foreach(var value in dicData)
        {
            value.Value.ClearData();
        }
    }
}
