/*
 * Decodes a shot into static fields, so each StaticParse overwrites the last: a ushort player key,
 * then a direction in sixteenths of a short.
 */
using UnityEngine;

public class MPtSyncPlayerShoot : MPtBase
{
    static public ushort playerKey;

    static public Vector3 bulletDirection;

    public MPtSyncPlayerShoot() { }

    public void Parse(ByteBuffer bb)
    {
    }

    static public void StaticParse(ByteBuffer bb)
    {
        playerKey = bb.ReadUshort();
        short x = bb.ReadShort();
        short y = bb.ReadShort();
        bulletDirection = new Vector3(x / 16f, y / 16f, 0);
    }
}
