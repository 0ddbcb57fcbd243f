/*
 * Decodes monster position and hp updates into a static pool of up to 50 entries; the constructor
 * allocates it and StaticParse overwrites the first count entries.
 */
using UnityEngine;

public struct MPsMonsterAttr : MPsDecode
{
    public int key;
    public Vector3 position;
    public int hp;
    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
        short x = bb.ReadShort();
        short y = bb.ReadShort();
        // Shorts are sixteenths: -24 becomes -1.5.
        position = new Vector3(x / 16f, y / 16f, 0);
        hp = bb.ReadInt();
    }
}

public class MPtMonsterSyncPosition : MPtBase
{
	const int maxCount = 50;

    public static MPsMonsterAttr[] arrayAttr;
    public static int count = 0;

    public MPtMonsterSyncPosition()
    {
        arrayAttr = new MPsMonsterAttr[maxCount];
        for (int i = 0; i < maxCount; ++i)
            arrayAttr[i] = new MPsMonsterAttr();
    }

    public void Parse(ByteBuffer bb)
    {

    }

    public static void StaticParse(ByteBuffer bb)
    {
        // Entries past 50 stay unread in the buffer.
        count = Mathf.Min(maxCount, bb.ReadInt());
        for (int i = 0; i < count; ++i)
            arrayAttr[i].Parse(bb);
    }
}
