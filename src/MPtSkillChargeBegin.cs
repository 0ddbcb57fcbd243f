/// <summary>
/// 发送蓄力技能
/// 
/// 参数：
/// skillId 使用技能
/// level 技能等级
/// 
/// </summary>
public class MPtSkillChargeBegin : MPtBase
{
    public int playerKey;
    public int skillId;
    public ushort level;
    public float x;
    public float y;
    public MPtSkillChargeBegin()
    {

    }

    /// <summary>
    /// Reads player key, skill id, a ushort level and an x, y position. Send writes the same layout
    /// without the player key.
    /// </summary>
    public void Parse(ByteBuffer bb)
    {
        playerKey = bb.ReadInt();
        skillId = bb.ReadInt();
        level = bb.ReadUshort();
        x = bb.ReadFloat();
        y = bb.ReadFloat();
    }

    public static void Send(FlatBufferBuilder builder, int skillId, ushort level, float x, float y)
    {
        // Inside the main dungeon the charge start is not sent at all.
        if (MSceneManager.instance.isInMainDungeon)
        {
            return;
        }
        builder.SimpleClear();
        // Values are put in reverse because the builder fills from the back. After the size and
        // id, the bytes read skillId, level, x, y, and the level takes two bytes.
        builder.PutFloat(y);
        builder.PutFloat(x);
        builder.PutUshort(level);
        builder.PutInt(skillId);
        builder.PutInt(73);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
