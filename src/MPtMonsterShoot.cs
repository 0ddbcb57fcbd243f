/*
 * Decodes a batch of monster shots into a static pool of up to 50 entries, allocated by the
 * constructor and filled in place by StaticParse.
 */
using UnityEngine;

public struct MPsMonsterShootAttr : MPsDecode
{
    public int key;
    public int hp;
    public Vector3 position;
    public Vector3 targetPosition;
    public ushort bulletIndex;

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
        // Coordinates are shorts in sixteenths, so 32 becomes 2.0.
        short x = bb.ReadShort();
        short y = bb.ReadShort();
        position = new Vector3(x / 16f, y / 16f, 0);
        this.hp = bb.ReadInt();
        // Target x and y are read here but turned into targetPosition only after bulletIndex,
        // matching the wire order key, position, hp, target, bullet.
        x = bb.ReadShort();
        y = bb.ReadShort();
        this.bulletIndex = bb.ReadOneByteUshort();
        targetPosition = new Vector3(x / 16f, y / 16f, 0);
    }
}

public class MPtMonsterShoot : MPtBase
{
    public const int maxCount = 50;

    public static MPsMonsterShootAttr[] arrayAttr;
    public static int count = 0;

    public MPtMonsterShoot()
    {
        arrayAttr = new MPsMonsterShootAttr[maxCount];
        for (int i = 0; i < maxCount; ++i)
            arrayAttr[i] = new MPsMonsterShootAttr();
    }

    public void Parse(ByteBuffer bb)
    {

    }

    public static void StaticParse(ByteBuffer bb)
    {
        count = Mathf.Min(maxCount, bb.ReadInt());
        for (int i = 0; i < count; ++i)
            arrayAttr[i].Parse(bb);
    }
}
