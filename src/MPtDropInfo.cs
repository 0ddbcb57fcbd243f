/*
 * Decodes drop lists: MPtDropUpdate reads a list whose elements each read itemIndex, itemId, a
 * ushort quality, then x and y floats.
 */
using System.Collections.Generic;

[System.Serializable]
public class MPsDropInfo : MPtBase
{
    public int itemIndex;
    public int itemId;
    public ushort quality; // 0-基础品质; 1-减30%; 2-减20%; 3-减10%; 4-原价; 5-加10%; 6-加20%; 7-加30%
    public float x;
    public float y;

    public MPsDropInfo() { }

    public void Parse(ByteBuffer bb)
    {
        itemIndex = bb.ReadInt();
        itemId = bb.ReadInt();
        quality = bb.ReadUshort();
        x = bb.ReadFloat();
        y = bb.ReadFloat();
    }
}

class MPtDropUpdate : MPtBase
{
    public List<MPsDropInfo> list;

    public MPtDropUpdate() { }

    public void Parse(ByteBuffer bb)
    {
        // Each element parses in list order, so the field order above must match the sender's
        // layout.
        list = bb.ReadList<MPsDropInfo>();
    }
}
