/*
 * Reports a hit by a monster. It clears the caller's builder and puts the bullet index as a
 * ushort, then the monster id, then the protocol id, then a length taken before the length itself
 * is put.
 */
using UnityEngine;

public class MPtBeHurtByMonster
{
    public static void Send(FlatBufferBuilder builder, int monsterId, ushort bulletIndex)
    {
        builder.SimpleClear();

        builder.PutUshort(bulletIndex);
        builder.PutInt(monsterId);
        builder.PutInt((int)ProtoID.MSG_BE_HURT_BY_MONSTER);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
