using UnityEngine;
/// <summary>
/// 玩家自己范围技能
/// </summary>
public class SkillAoePosition : MSkillAoe
{
    /// <summary>
    /// Repeats MSkillAoe's guard; the base Begin starts the one Repeat loop of the cast.
    /// </summary>
    public override void Begin(Vector3 v, int param = 0)
    {
        if (isTakingEffect)
            return;
        // The area is placed at the given point rather than at the caster, before the first tick
        // gathers what it holds.
        transform.position = v;
        base.Begin(v, 0);
    }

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
