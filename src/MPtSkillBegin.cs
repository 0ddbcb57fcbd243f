/// <summary>
/// 玩家主动技能，发送
/// </summary>
public class MPtSkillBegin : MPtBase
{
    public int playerKey;
    public int skillId;
    public float x;
    public float y;
    public MPtSkillBegin()
    {

    }

    /// <summary>
    /// Reads player key, skill id and an x, y position. Send writes the same layout without the
    /// player key.
    /// </summary>
    public void Parse(ByteBuffer bb)
    {
        playerKey = bb.ReadInt();
        skillId = bb.ReadInt();
        x = bb.ReadFloat();
        y = bb.ReadFloat();
    }

    public static void Send(FlatBufferBuilder builder, int skillId, float x, float y)
    {
        // Inside the main dungeon nothing is sent and the builder is left as it was.
        if (MSceneManager.instance.isInMainDungeon)
        {
            return;
        }
        builder.SimpleClear();
        // y is put before x because the builder fills from the back, so x precedes y on the wire,
        // as in Parse.
        builder.PutFloat(y);
        builder.PutFloat(x);
        builder.PutInt(skillId);
        builder.PutInt(71);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
