/*
 * Area heal: at start it gathers Player components in the circle on the opposing side's layer, and
 * on each tick the local copy sends that set in a skill packet.
 */
using UnityEngine;

/// <summary>
/// 为范围影响的回血技能
/// </summary>
public class MSkillAoeAddHp : MSkillAoe
{
    Transform addHp;

    protected override void SkillTakeEffect()
    {
        if (isLocal)
        {
            MPtSkill.Send(builder, skillId, skillType, characters);
        }
    }

    protected override void SkillStart()
    {
        base.SkillStart();
        Collider2D[] cols;
        if (isLocal)
        {
            // The radius is scaled by the x scale only, so radius 1 at scale 3 checks 3 units.
            cols = Physics2D.OverlapCircleAll(col.transform.position, col.radius * transform.localScale.x, LayerMask.GetMask("OtherPlayer"));
        }
        else
        {
            cols = Physics2D.OverlapCircleAll(col.transform.position, col.radius * transform.localScale.x, LayerMask.GetMask("LocalPlayer"));
        }
        for (int i = 0; i < cols.Length; i++)
        {
            characters.Add(cols[i].GetComponent<Player>());
        }

    }
}
