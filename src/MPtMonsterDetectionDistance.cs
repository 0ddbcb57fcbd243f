/*
 * Sends the squared distance from point P to each non-null monster in the set, with the monster's
 * key, followed by the count of entries actually written.
 */
using System.Collections.Generic;
using UnityEngine;

public class MPtMonsterDetectionDistance
{
    public MPtMonsterDetectionDistance()
    {
    }

    public static void Send(FlatBufferBuilder builder, Vector3 P, HashSet<MMonster> monsters)
    {
        builder.SimpleClear();
        int count = 0;
        foreach (var m in monsters)
        {
            if (m != null)
            {
                // No square root is taken: a monster at (3,4,0) with P at the origin sends 25.
                builder.PutFloat((P - m.transform.position).sqrMagnitude);
                builder.PutInt(m.key);
                count++;
            }
        }
        builder.PutInt(count);
        builder.PutInt((int)ProtoID.MSG_MONSTER_DETECTION_DISTANCE);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
