/*
 * Sends a skill use under message 70 with either one key or the keys of living characters. In both
 * forms, skill type and skill id follow the message id.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家常规技能，发送
/// 
/// 参数：
/// monsterKey List<int>怪物的key数组，不使用时为1，表示玩家。如果是怪物技能，怪物key有等级存储，排除了Roles，1，0
/// skillId 使用技能
/// skillType 技能类型
/// 
/// </summary>
public class MPtSkill
{
    /// <summary>
    /// 不使用时输入monsterKey为1，表示玩家
    /// </summary>
    public static void Send(FlatBufferBuilder builder, int skillId, int skillType, int monsterKey)
    {
        builder.SimpleClear();
        builder.PutInt(monsterKey);
        builder.PutInt(skillId);
        builder.PutInt(skillType);
        builder.PutInt(70);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }

    /// <summary>
    /// Writes keys only for characters that are non-null and not dying. count starts at the set
    /// size and drops once per skipped entry, so it matches the keys written. It is put after the
    /// keys, so it precedes them on the wire. Example: three characters with one dying give count 2
    /// and two keys.
    /// </summary>
    public static void Send(FlatBufferBuilder builder, int skillId, int skillType, HashSet<MCharactar> characters)
    {
        builder.SimpleClear();
        var count = characters.Count;
        foreach(var character in characters)
        {
            if(character != null && !character.isDying)
            {
                builder.PutInt(character.key);
            }
            else {
                count--;
            }
        }
        builder.PutInt(count);
        builder.PutInt(skillId);
        builder.PutInt(skillType);
        builder.PutInt(70);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
