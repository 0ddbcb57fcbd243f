/*
 * Reads a monster animation event: four ints then a target point with z fixed at 0.
 */
using UnityEngine;

public class MPtMonsterAnimation : MPtBase
{
    public int monsterKey;
    public int animationIndex;
    public int bulletId;
    public int delayTime;
    public Vector3 target;

    public MPtMonsterAnimation()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        monsterKey = bb.ReadInt();
        animationIndex = bb.ReadInt();
        bulletId = bb.ReadInt();
        delayTime = bb.ReadInt();
        // Arguments evaluate left to right, so the first float read is x.
        target = new Vector3(bb.ReadFloat(), bb.ReadFloat(), 0);
    }
}
