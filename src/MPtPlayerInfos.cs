/*
 * Send writes only MessageId 27 and a 4-byte size; Parse reads an array of MPsPlayerInfo, each
 * reading its fields in declared order and ending with a costume id list.
 */
using System.Collections.Generic;
using UnityEngine;
public struct MPsPlayerInfo : MPtBase
{
    public ushort key;
    public ushort hp;
    public ushort hpMax;
    public ushort lv;
    public Vector2 pos;
    public short roleId;
    public string name;
    public ulong weaponKey;
    public int weaponId;
    public ulong skillKey;
    public int skillId;
    public ushort skillStar;
    public ulong skillKey1;
    public int skillId1;
    public ushort skillStar1;
    public ulong skillKey2;
    public int skillId2;
    public ushort skillStar2;
    public int dungeonKey;
    public List<int> costumeIDList;

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadUshort();
        hp = bb.ReadUshort();
        hpMax = bb.ReadUshort();
        lv = bb.ReadUshort();
        pos = ByteBufferHelper.ReadVector2(bb);
        roleId = bb.ReadShort();
        // The name is a variable-length string, so every field after it depends on reading it
        // fully.
        name = bb.ReadString();
        weaponKey = bb.ReadUlong();
        weaponId = bb.ReadInt();
        // Three skill slots follow, each a ulong key, an int id and a ushort star, in that order.
        skillKey = bb.ReadUlong();
        skillId = bb.ReadInt();
        skillStar = bb.ReadUshort();
        skillKey1 = bb.ReadUlong();
        skillId1 = bb.ReadInt();
        skillStar1 = bb.ReadUshort();
        skillKey2 = bb.ReadUlong();
        skillId2 = bb.ReadInt();
        skillStar2 = bb.ReadUshort();
        // dungeonKey is read so the costume list starts at the right offset.
        dungeonKey = bb.ReadInt();
        // Each costume id is read with ReadInt, passed in as the element reader.
        costumeIDList = bb.ReadList(bb.ReadInt);
    }
}

public class MPtPlayerInfos : MPtBase
{
    public const int MessageId = 27;
    public MPsPlayerInfo[] arrayAttr;

    public MPtPlayerInfos()
    {

    }

    public void Parse(ByteBuffer bb)
    {
		arrayAttr = bb.ReadArray<MPsPlayerInfo>();
    }

    public static void Send(FlatBufferBuilder builder)
    {
        builder.SimpleClear();
        builder.PutInt(MessageId);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
