/*
 * Parses an int key followed by an int list of buff indexes.
 */
using System.Collections.Generic;
using UnityEngine;

class MPtBuffDel : MPtBase
{
    public int key;
    public List<int> listBuffIndex;

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
        listBuffIndex = bb.ReadList(bb.ReadInt);
    }
}
