/*
 * Decodes one task entry: index, then count, then isSpecial, which is true only for a ushort of 1.
 */
using UnityEngine;

public struct MPsTaskUnit : MPtBase
{
    public int count;
    public int index;
    public bool isSpecial;

    public void Parse(ByteBuffer bb)
    {
        index = bb.ReadInt();
        count = bb.ReadInt();
        isSpecial = bb.ReadUshort() == 1 ? true:false;
    }
}
