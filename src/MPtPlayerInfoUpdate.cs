/*
 * Reads a key, an equipment type, a config id and a star value from a ByteBuffer, in that order.
 */
using System;

internal class MPtPlayerInfoUpdate : MPtBase
{
    public int key;
    public UInt16 equipType;
    public int cfgId;
    public UInt16 star;

    public MPtPlayerInfoUpdate()
    {

    }

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
        equipType = bb.ReadUshort();
        cfgId = bb.ReadInt();
        star = bb.ReadUshort();
    }
}
