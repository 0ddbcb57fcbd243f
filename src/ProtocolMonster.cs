/*
 * Monster action messages. One parses a monster key and an animation index; the other parses a
 * monster key, animation index, bullet id and delay, then an int-counted list of keys copied into
 * an array.
 */
using System.Collections.Generic;
using UnityEngine;

//怪物播放动作
public class MPtMonsterAnimationRun : MPtBase
{
    public int index;
    public int key;
    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
        index = bb.ReadInt();
    }
}

//怪物子弹产生位置
public class MPtMonsterEveryoneKey : MPtBase
{
    public int[] keys;
    public int count;
    public int monsterKey;
    public int animationIndex;
    public int bulletId;
    public int delayTime;
    public void Parse(ByteBuffer bb)
    {
        monsterKey = bb.ReadInt();
        animationIndex = bb.ReadInt();
        bulletId = bb.ReadInt();
        delayTime = bb.ReadInt();

        // After Parse, count equals keys.Length when it is positive; a zero or negative count
        // gives an empty array.
        count = bb.ReadInt();
        List<int> keyList = new List<int>();
        for (int i = 0; i < count; i++)
        {
            int key = bb.ReadInt();
            keyList.Add(key);
        }
        keys = keyList.ToArray();
    }
}
