/*
 * Whirlwind that damages monsters. At start the local copy disables the skill UI for the
 * configured duration and turns off the shot button, and monsters in the circle are gathered. On
 * each tick every live gathered monster is hit, the local copy sends the set and plays a sound,
 * and SkillEnd turns the button back on.
 */
using UnityEngine;

/// <summary>
/// 旋风技能
/// </summary>
public class MSkillAoeWhirlwind : MSkillAoe
{
    protected override void SkillTakeEffect()
    {
        if (characters.Count > 0)
        {
            foreach (MMonster c in characters)
            {
                // Null entries come from colliders that have no such component, and dying monsters
                // are skipped.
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
        if (isLocal)
        {
            // The duration is given in milliseconds and divided down to seconds, so 3000 becomes
            // 3.
            EventManager.CallEvent(EventID.SkillUiDisable, MConfig.Config.player_skill[skillId].time / 1000.0f);
            btnShot.enabled = false;
        }
        Collider2D[] cols = Physics2D.OverlapCircleAll(col.transform.position, col.radius * transform.localScale.x, LayerMask.GetMask("Monster"));
        for (int i = 0; i < cols.Length; i++)
        {
            characters.Add(cols[i].GetComponent<MMonster>());
        }
    }

    protected override void SkillEnd()
    {
        base.SkillEnd();
        if (isLocal)
        {
            btnShot.enabled = true;
        }
    }
}
