/*
 * Decodes a buff update: an int key, one MPsBuffInfo, then an int list of entries to delete.
 */
using System.Collections.Generic;

public class MPtBuffUpdate : MPtBase
{
    public int key;
    public MPsBuffInfo buff;
    public List<int> listDel;

    public MPtBuffUpdate() { }

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
        buff = bb.ReadClass<MPsBuffInfo>();
        listDel = bb.ReadList(bb.ReadInt);
    }
}
