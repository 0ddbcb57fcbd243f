/// <summary>
/// DungeonType and DungeonRate give names to ushort codes. DungeonData stores the latest dungeon
/// seed, type, level and boss flag from the server, plus two death flags that change only through
/// their setters.
/// </summary>
public class DungeonType {
    public static readonly ushort None = 0;
    public static readonly ushort Single = 1;
    public static readonly ushort Mul = 2;
    public static readonly ushort Rank = 3;
    public static readonly ushort RankMul = 4;
}

public class DungeonRate {
    public static readonly ushort S = 1;
    public static readonly ushort A = 2;
    public static readonly ushort B = 3;
    public static readonly ushort C = 4;
}

/// <summary>
/// State of the current dungeon; each DungeonInfo message overwrites it and raises DungeonInfo,
/// which also clears BagData's drops, and RankingDungeonInfoUpdate (the rank dungeon's window).
/// </summary>
public class DungeonData : MObject, IMData
{
    public int seed;
    /// <summary>
    /// Compared against DungeonType codes, which are ushort and widen to int.
    /// </summary>
    public int dungeonType;
    public int level;
    public bool isBoss;
    public int rate;

    /// <summary>
    /// Only SetLocalPlayerDead and SetOtherPlayerDead change these flags, and a new dungeon message
    /// leaves them as they were.
    /// </summary>
    private bool isLocalPlayerDead;
    private bool isOtherPlayerDead;
    public DungeonData()
    {
        RegisterMsg(ProtoID.MSG_DUNGEON_INFO, OnDungeonInfo);
    }

    /// <summary> 清空数据(必须把所有数据清空 并且注销事件)
    /// <para>切换角色 重登账号需要调用</para> 
    /// </summary> 
    public void ClearData()
    {
    }

    private void OnDungeonInfo(object p) {
        MPtDungeonInfo m = p as MPtDungeonInfo;
        seed = m.seed;
        dungeonType = m.dungeonType;
        level = m.level;
        isBoss = m.isBoss;
        // The fields are assigned before the events fire, so event handlers see the new values.
        EventManager.CallEvent(EventID.DungeonInfo);
        EventManager.CallEvent(EventID.RankingDungeonInfoUpdate);
    }

    public void SetLocalPlayerDead(bool state) {
        isLocalPlayerDead = state;
    }

    public void SetOtherPlayerDead(bool state) {
        isOtherPlayerDead = state;
        UnityEngine.Debug.Log(isOtherPlayerDead);
    }

    public bool IsLocalPlayerDead() {
        return isLocalPlayerDead;
    }

    public bool IsOtherPlayerDead() {
        // Every read is logged, as is every write in SetOtherPlayerDead.
        UnityEngine.Debug.Log(isOtherPlayerDead);
        return isOtherPlayerDead;
    }
}
