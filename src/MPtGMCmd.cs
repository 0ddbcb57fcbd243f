/*
 * Sends a GM command: the int parameter list is put before the string, so the command string
 * precedes its parameters in the buffer.
 */
using System.Collections.Generic;
using UnityEngine;

class MPtGMCmd : MPtBase
{
    public MPtGMCmd()
    {
    }

    public void Parse(ByteBuffer bb)
    {
    }

    public static void Send(FlatBufferBuilder builder, string cmd, List<int> listParam)
    {
        builder.SimpleClear();
        builder.PutList<int>(listParam, builder.PutInt);
        builder.PutString(cmd);
        MTcpManager.instance.Send(ProtoID.MSG_GM_CMD, builder);
    }
}
