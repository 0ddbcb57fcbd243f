/*
 * Reports a two-player race result under message 346: the partner's key, name and role, then the
 * level and the time, using the shared MProtocolManager builder.
 */
using UnityEngine;

public class MPtRankDoubleTimeSend {

	public MPtRankDoubleTimeSend () {
	}

    /// <summary>
    /// 发送
    /// 
    /// @参数 otherPlayerKey
    /// @参数 otherName
    /// @参数 otherRole
    /// @参数 level
    /// @参数 time
    /// </summary>
    public static void Send(int otherPlayerKey, string otherName, int otherRole, int level, float time)
    {
        FlatBufferBuilder builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();
        // Fields go in reverse because the builder fills from the back. The sent bytes read size,
        // id, otherPlayerKey, otherName, otherRole, level, time.
        builder.PutFloat(time);
        builder.PutInt(level);
        builder.PutInt(otherRole);
        builder.PutString(otherName);
        builder.PutInt(otherPlayerKey);
        builder.PutInt(346);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }

}
