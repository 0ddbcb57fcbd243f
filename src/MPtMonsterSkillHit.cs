/*
 * Reports a monster skill hit, putting monsterKey then monsterSkillId so the skill id leads, then
 * the message id and the 12-byte size of those three ints.
 */
using UnityEngine;

public class MPtMonsterSkillHit
{
    public MPtMonsterSkillHit()
    {
    }

    public static void Send(FlatBufferBuilder builder, int monsterSkillId, int monsterKey)
    {
        builder.SimpleClear();
        builder.PutInt(monsterKey);
        builder.PutInt(monsterSkillId);
        builder.PutInt((int)ProtoID.MSG_MONSTER_SKILL_HIT);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
