/*
 * Plays a skill that only animates. Begin marks it active, and End waits the configured skill time
 * before turning the object off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 仅播放动画型技能
/// </summary>
public class MSkillAnimationOnly : MSkillBase
{
    protected bool isTakingEffect;
    public float interval = 0.5f;

    public override void Begin(Vector3 v, int param = 0)
    {
        // A second Begin while the skill is active is ignored, and the base call always gets 0
        // instead of param.
        if (isTakingEffect)
        {
            return;
        }

        base.Begin(v,0);

        SkillStart();
    }

    protected virtual IEnumerator Repeat()
    {
        SkillStart();
        while (true){
            yield return new WaitForSeconds(interval);
        }
    }

    protected virtual void SkillStart()
    {
        isTakingEffect = true;
        StartCoroutine(End());
    }

    protected virtual IEnumerator End()
    {
        // The table value is divided by 1000, so 1500 waits 1.5 seconds.
        yield return new WaitForSeconds(MConfig.Config.player_skill[skillId].time / 1000f);
        StopAllCoroutines();
        SkillEnd();
    }

    protected virtual void SkillEnd()
    {
        isTakingEffect = false;
        gameObject.SetActive(false);
    }
}
