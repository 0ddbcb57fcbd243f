/*
 * Area buff applied once. Repeat is replaced so that it runs SkillStart, which also starts End,
 * then gathers Player components in the circle and, on the local copy, sends a single skill
 * packet, with no repeating tick. End waits a fixed 0.5 seconds rather than the configured time
 * before calling SkillEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全属性狂暴技能
/// </summary>
public class MSkillAoeAllAttrUp : MSkillAoe
{
    protected override IEnumerator Repeat()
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

        if (isLocal)
        {
            MPtSkill.Send(builder, skillId, skillType, characters);
        }
        // The single yield makes this a coroutine that finishes after one frame.
        yield return null;
    }

    protected override IEnumerator End()
    {
        yield return new WaitForSeconds(0.5f);
        StopAllCoroutines();
        SkillEnd();
    }
}
