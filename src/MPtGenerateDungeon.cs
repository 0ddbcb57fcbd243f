/*
 * Sends a generated dungeon's areas and reads back a success flag, set only when the int read
 * equals 1. Send puts the area fields first and the count, difficulty, test flag, id and size
 * after them, so the header precedes the areas in the buffer.
 */
using System.Collections.Generic;
using UnityEngine;

public class MPtGenerateDungeon : MPtBase
{
    public bool isSuccessful;

    public MPtGenerateDungeon()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        int i = bb.ReadInt();
        isSuccessful = i == 1 ? true : false;
    }

    public static void Send(FlatBufferBuilder builder, List<GameObject> areas, int difficulty, bool isTest = false)
    {
        builder.SimpleClear();
        foreach (GameObject go in areas)
        {
            // Each GameObject must carry a Dungeon.AreaObject, or ao is null and the next line
            // throws.
            Dungeon.AreaObject ao = go.GetComponent<Dungeon.AreaObject>();
            builder.PutFloat(ao.transform.position.y);
            builder.PutFloat(ao.transform.position.x);
            builder.PutInt(ao.areaId);
        }
        builder.PutInt(areas.Count);
        builder.PutUshort((ushort)difficulty);
        builder.PutBool(isTest);
        builder.PutInt((int)ProtoID.MSG_GENERATE_DUNGEON);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
