/// <summary>
/// 玩家子弹，发送
/// 
/// 参数：
/// monsterKey 怪物key
/// skillBulletId 技能id
/// 
/// </summary>
public class MPtSkillBullet : MPtBase
{
    public MPtSkillBullet()
    {

    }

    /// <summary>
    /// The message has no fields here, so nothing is read.
    /// </summary>
    public void Parse(ByteBuffer bb)
    {
    }

    public static void Send(FlatBufferBuilder builder, int monsterKey, int skillBulletId)
    {
        builder.SimpleClear();
        // Values are put in reverse because the builder fills from the back. The sent bytes read
        // size, id 72, monsterKey, skillBulletId.
        builder.PutInt(skillBulletId);
        builder.PutInt(monsterKey);
        builder.PutInt(72);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
