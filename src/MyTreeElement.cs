/*
 * Holds one tree row's tuning data, covering health, timing, movement, bullets and skills, on top
 * of the name, depth and id kept by TreeElement; a second constructor builds a new row from an
 * existing row's values.
 */
using System;
using UnityEngine;

[Serializable]
public class MyTreeElement: TreeElement  {

    public float hp;
    public float time;
    public float floatValue3;
    public float speed;
    public float changeDirectionTime;
    public float distance;
    public float floatValue7;
    public float bulletInterval;
    public float skillPrepareTime;
    public int intValue1;
    public int bulletId;
    public int skillId;
    public int intValue4;
    public int skillBulletId;
    public SkillIndex skillAnimationIndex;
    public Material material;
    public bool enabled;
    public MoveType moveType = MoveType.Wander;
    public string text = string.Empty;

    /// <summary>
    /// Copies every numeric field plus skillAnimationIndex and moveType from item under the new
    /// name, depth and id; material, enabled and text keep their defaults. A null item throws
    /// NullReferenceException.
    /// </summary>
    public MyTreeElement(string name, int depth, int id, MyTreeElement item)
        : base (name, depth, id)
    {
        hp = item.hp;
        time = item.time;
        floatValue3 = item.floatValue3;
        speed = item.speed;
        changeDirectionTime = item.changeDirectionTime;
        distance = item.distance;
        floatValue7 = item.floatValue7;
        bulletInterval = item.bulletInterval;
        skillPrepareTime = item.skillPrepareTime;
        intValue1 = item.intValue1;
        bulletId = item.bulletId;
        skillId = item.skillId;
        intValue4 = item.intValue4;
        skillBulletId = item.skillBulletId;
        skillAnimationIndex = item.skillAnimationIndex;
        moveType = item.moveType;
    }

    /// <summary>
    /// Leaves all fields at their defaults: zeros, a null material, enabled false, moveType Wander
    /// and an empty text.
    /// </summary>
    public MyTreeElement(string name, int depth, int id): base(name, depth, id)
    {

    }
}
