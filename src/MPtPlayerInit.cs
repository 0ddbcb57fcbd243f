/*
 * Send puts dungeonKey then playerKey so playerKey leads, then id 1 and an 8-byte size; Parse
 * reads key, hp, position, level, exp, role, attributes, costume lists, name and dungeon id.
 */
using System.Collections.Generic;
using UnityEngine;

public class MPtPlayerInit : MPtBase
{
    public const int MessageId = 1;

	public ushort key;
	public ushort hp;
	public Vector2 pos;
	public int lv;
	public int exp;
	public int roleId;
	public List<MPsAttr> listAttr;
	public List<int> listCostumeIds;
	public List<int> listCostumeUnlockedIds;
	public string name;
	public int dungeonId;

	public MPtPlayerInit()
    {
    }

    public void Parse(ByteBuffer bb)
    {
		key = bb.ReadUshort();
		hp = bb.ReadUshort();
		pos = ByteBufferHelper.ReadVector2(bb);
		lv = bb.ReadInt();
		exp = bb.ReadInt();
		roleId = bb.ReadInt();
		listAttr = bb.ReadList<MPsAttr>();
		// Two costume int lists follow back to back, listCostumeIds first.
		listCostumeIds = bb.ReadList(bb.ReadInt);
		listCostumeUnlockedIds = bb.ReadList(bb.ReadInt);
		// The name string comes after the lists, leaving dungeonId as the last field.
		name = bb.ReadString();
		dungeonId = bb.ReadInt();
	}

	public static void Send(FlatBufferBuilder builder, int playerKey, int dungeonKey)
    {
        builder.SimpleClear();
        builder.PutInt(dungeonKey);
        builder.PutInt(playerKey);
        builder.PutInt(MessageId);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
