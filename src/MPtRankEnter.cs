/*
 * Sends the chosen race level under message 340 through the shared MProtocolManager builder.
 */
using UnityEngine;

public class MPtRankEnter {

	public MPtRankEnter () {
	}

    /// <summary>
    /// 发送
    /// 
    /// @参数 level 选择的关卡
    /// </summary>
    public static void Send(int level)
    {
        FlatBufferBuilder builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();
        builder.PutInt(level);
        builder.PutInt(340);
        // GetBufferSize gives the bytes written so far: 8 here, for level and id. The send length
        // read after this put is therefore 12.
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
