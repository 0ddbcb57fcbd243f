/*
 * Leaves a poison cloud at a point. Begin moves the object up to its grandparent and places it at
 * the point before the base loop starts. Each tick hits every live monster gathered at start or by
 * trigger, and the local copy sends the set and plays a sound. SkillEnd puts the object back under
 * the player.
 */
using UnityEngine;

/// <summary>
/// 毒雾技能
/// </summary>
public class SkillPoisonTrap : MSkillAoe
{
    public override void Begin(Vector3 v, int param = 0)
    {
        if (isTakingEffect)
            return;
        // Moving up one parent lets the cloud stay put while the player moves, and it requires a
        // parent that has a parent of its own.
        transform.parent = transform.parent.parent;
        transform.position = v;
        // param is dropped, so the base class receives 0.
        base.Begin(v);
    }

    protected override void SkillTakeEffect()
    {
        if (characters.Count > 0)
        {
            foreach (MMonster c in characters)
            {
                if (c != null && !c.isDying)
                {
                    c.BeHit(c.transform.position, WeaponElementType.ELEMENT_NONE);
                }
            }
            if (isLocal)
            {
                MPtSkill.Send(builder, skillId, skillType, characters);
            }
        }
        if (isLocal)
        {
            MAudioManager.instance.PlaySkillClip();
        }
    }
    protected override void SkillStart()
    {
        base.SkillStart();
        Collider2D[] cols = Physics2D.OverlapCircleAll(col.transform.position, col.radius * transform.localScale.x, LayerMask.GetMask("Monster"));
        for (int i = 0; i < cols.Length; i++)
        {
            characters.Add(cols[i].GetComponent<MMonster>());
        }
    }

    protected override void SkillEnd()
    {
        base.SkillEnd();

        // this != null relies on Unity's check for destroyed objects.
        if (this != null && localPlayer != null)
        {
            this.transform.parent = localPlayer.transform;
            transform.position = Vector3.zero;
        }
        if (isLocal)
        {
            // On the local copy, btnShot must already have been set through SetBtnShot.
            btnShot.enabled = true;
        }
    }

}
