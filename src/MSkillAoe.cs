/*
 * Runs an area skill as two coroutines. Begin starts Repeat, which calls SkillStart once and then
 * SkillTakeEffect every interval seconds. SkillStart also starts End, which waits the configured
 * time in milliseconds, stops all coroutines and calls SkillEnd. The characters set is shared by
 * the trigger callbacks, SkillStart and subclass ticks, and is cleared both at start and at end.
 * isTakingEffect blocks a new Begin until SkillEnd clears it and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 范围技能
/// </summary>
public class MSkillAoe : MSkillBase
{
    protected bool isTakingEffect;
    //范围
    protected CircleCollider2D col;
    //技能生效间隔
    public float interval = 0.5f;
    //技能作用人员
    protected HashSet<MCharactar> characters = new HashSet<MCharactar>();

    public override void Init(Player player)
    {
        base.Init(player);
        col = GetComponent<CircleCollider2D>();
        if (isLocal)
        {
            // Only the local copy's collider is enabled, so the trigger callbacks update
            // characters only on the local side.
            col.enabled = true;
        }
        else
        {
            col.enabled = false;
        }
    }

    public override void Begin(Vector3 v, int param = 0)
    {
        if (isTakingEffect)
            return;
        base.Begin(v, 0);
        StartCoroutine(Repeat());
    }

    protected virtual IEnumerator Repeat()
    {
        SkillStart();
        while (true)
        {
            SkillTakeEffect();
            yield return new WaitForSeconds(interval);
        }
    }
    protected virtual void SkillStart()
    {
        isTakingEffect = true;
        characters.Clear();
        StartCoroutine(End());
    }

    //技能生效
    protected virtual void SkillTakeEffect()
    {

    }
    //技能结束
    protected virtual void SkillEnd()
    {
        isTakingEffect = false;
        characters.Clear();
        gameObject.SetActive(false);
    }

    protected virtual IEnumerator End()
    {
        yield return new WaitForSeconds(MConfig.Config.player_skill[skillId].time / 1000.0f);
        // Stopping all coroutines also stops Repeat, so no tick runs after SkillEnd.
        StopAllCoroutines();
        SkillEnd();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // A collider without MCharactar adds null, and the set holds at most one null.
        characters.Add(col.GetComponent<MCharactar>());
    }

    void OnTriggerExit2D(Collider2D col)
    {
        characters.Remove(col.GetComponent<MCharactar>());
    }

}
