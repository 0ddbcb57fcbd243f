/*
 * Sends a dungeon id and level under message 162. Level is put first, so with the builder filling
 * from the back the dungeon id leads the fields.
 */
using UnityEngine;

public class MPtSingleDungeonKey : MonoBehaviour
{

	public MPtSingleDungeonKey () {
	}

    /// <summary>
    /// 发送
    /// </summary>
    public static void Send(FlatBufferBuilder builder, int dungeonID, int level)
    {
        builder.SimpleClear();
        builder.PutInt(level);
        builder.PutInt(dungeonID);
        builder.PutInt(162);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
