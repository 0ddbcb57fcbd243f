/*
 * Item records and item requests. MPsItemInfo parses one item in a fixed field order and defines a
 * sort order for items. Some Send methods build the frame themselves (protocol id, then a length
 * read before it is put, then SimpleFinish); others pass the protocol id and the builder to an
 * MTcpManager.Send overload and leave the framing to it. Enhance and evolve each keep a static
 * callback that Send sets and Parse invokes.
 */
using System;
using UnityEngine;

public class MPsItemInfo : MPtBase, IComparable<MPsItemInfo>
{
    public ulong itemKey;       //物品Key
    public int itemId;          //物品Id
    public ushort type;         //物品类型（EItemType）
    public bool isStoraged;     //物品是否已经进库
    public ushort quality;      //物品品质level，用于评级
    public ushort star;         //物品星级
    public ushort lv;           //物品lv
    public ushort attrType;     //属性（EAttributeTemp/EWeapon）
    public ushort energy;       //物品能量值

    public void Parse(ByteBuffer bb)
    {
        itemKey = bb.ReadUlong();
        itemId = bb.ReadInt();
        type = bb.ReadUshort();
        // A ushort flag: 0 means false and any other value means true.
        isStoraged = bb.ReadUshort() == 0 ? false : true;
        quality = bb.ReadUshort();
        star = bb.ReadUshort();
        lv = bb.ReadUshort();
        attrType = bb.ReadUshort();
        energy = bb.ReadUshort();
    }

    /// <summary>
    /// Sorts by type ascending, then by quality, star, lv and energy, each descending; itemId and
    /// attrType are not compared. Example: two items of type 2 with quality 5 and quality 3 give -1
    /// for the quality-5 item, so it sorts first. item must not be null, because reading item.type
    /// on null throws.
    /// </summary>
    public int CompareTo(MPsItemInfo item)
    {
        if (type > item.type) return 1;
        else if (type < item.type) return -1;
        if (quality < item.quality) return 1;
        else if (quality > item.quality) return -1;
        if (star < item.star) return 1;
        else if (star > item.star) return -1;
        if (lv < item.lv) return 1;
        else if (lv > item.lv) return -1;
        if (energy < item.energy) return 1;
        else if (energy > item.energy) return -1;
        // Items equal on all five keys return 0, and List.Sort is not stable, so their relative
        // order may change.
        return 0;
    }
}
public class MPtItemBagSell
{
    public static void Send(FlatBufferBuilder builder, ulong itemKey, int location)
    {
        builder.SimpleClear();

        // Location is put before the item key; the MTcpManager.Send overload that takes the
        // protocol id adds the framing.
        builder.PutInt(location);
        builder.PutUlong(itemKey);
        MTcpManager.instance.Send(ProtoID.MSG_ITEM_BAG_SELL, builder);
    }
}
public class MPtItemDelete : MPtBase
{
    public ulong itemKey;
    public void Parse(ByteBuffer bb)
    {
        itemKey = bb.ReadUlong();
    }

    public static void Send(ulong itemKey)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutUlong(itemKey);
        builder.PutInt((int)ProtoID.MSG_ITEM_DELETE);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MPtItemEnhance : MPtBase
{
    /// <summary>
    /// Static, so one callback is shared by all enhance requests. A second Send before the first
    /// reply replaces it, and it stays set after it fires, so a later parsed reply invokes it
    /// again.
    /// </summary>
    public static Action onSucceedCallback;
    public ulong itemKey;
    public ushort newLv;
    public void Parse(ByteBuffer bb)
    {
        itemKey = bb.ReadUlong();
        newLv = bb.ReadUshort();
        // Runs only after both fields are read; nothing runs when Send was given no callback.
        onSucceedCallback?.Invoke();
    }

    public static void Send(ulong itemKey, Action onSucceed = null)
    {
        // Set before the request goes out so it is in place when the reply arrives; passing null
        // clears any earlier callback.
        onSucceedCallback = onSucceed;

        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutUlong(itemKey);
        builder.PutInt((int)ProtoID.MSG_ITEM_ENHANCE);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
/// <summary>
/// Mirrors the enhance message, with newStar in place of newLv and its own static callback.
/// </summary>
public class MPtItemEvolve : MPtBase
{
    public static Action onSucceedCallback;
    public ulong itemKey;
    public ushort newStar;
    public void Parse(ByteBuffer bb)
    {
        itemKey = bb.ReadUlong();
        newStar = bb.ReadUshort();
        onSucceedCallback?.Invoke();
    }

    public static void Send(ulong itemKey, Action onSucceed = null)
    {
        onSucceedCallback = onSucceed;

        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutUlong(itemKey);
        builder.PutInt((int)ProtoID.MSG_ITEM_EVOLVE);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MPtItemSell
{
    public static void Send(FlatBufferBuilder builder, ulong itemKey)
    {
        builder.SimpleClear();

        builder.PutUlong(itemKey);
        MTcpManager.instance.Send(ProtoID.MSG_ITEM_SELL, builder);
    }
}
public class MPtItemStorage : MPtBase
{
    public ulong itemKey;
    public void Parse(ByteBuffer bb)
    {
        itemKey = bb.ReadUlong();
    }

    public static void Send(FlatBufferBuilder builder, int location, bool isBag, ulong itemKey)
    {
        builder.SimpleClear();

        builder.PutUlong(itemKey);
        // The cast is unchecked by default, so a location outside 0 to 65535 wraps; for example,
        // -1 becomes 65535.
        builder.PutUshort((ushort)location);
        builder.PutBool(isBag);
        MTcpManager.instance.Send(ProtoID.MSG_ITEM_STORAGE, builder);
    }
}
public class MPtItemUnstorage : MPtBase
{
    public ulong itemKey;
    public void Parse(ByteBuffer bb)
    {
        itemKey = bb.ReadUlong();
    }

    public static void Send(FlatBufferBuilder builder, ulong itemKey)
    {
        builder.SimpleClear();

        builder.PutUlong(itemKey);
        MTcpManager.instance.Send(ProtoID.MSG_ITEM_UNSTORAGE, builder);
    }
}
