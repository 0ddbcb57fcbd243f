/*
 * Decodes a bullet sync message in fixed order: bullet key, target key, then position and
 * direction as Vector2 values read through ByteBufferHelper.
 */
using UnityEngine;

/// <summary>
/// 同步子弹位置，接收
/// </summary>
public class MPsSyncBullet : MPtBase
{
    public int key;
    public int targetKey;
    public Vector2 pos;
    public Vector2 direction;

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
        targetKey = bb.ReadInt();
        pos = ByteBufferHelper.ReadVector2(bb);
        direction = ByteBufferHelper.ReadVector2(bb);
    }
    public MPsSyncBullet() { }
}
