/*
 * When a spike is set up, it checks its circle once for monsters, and the local copy sends them
 * all in one skill packet.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能地刺范围检测
/// </summary>
public class SkillLineHitObject : MonoBehaviour
{
    public void Init(bool isLocal, int skillId, int skillType)
    {
        if (isLocal)
        {
            CircleCollider2D col = GetComponent<CircleCollider2D>();
            HashSet<MCharactar> characters = new HashSet<MCharactar>();

            // The radius scales with the x scale only, and only the Monster layer is checked.
            Collider2D[] cols = Physics2D.OverlapCircleAll(col.transform.position, col.radius * transform.localScale.x, LayerMask.GetMask("Monster"));

            for (int i = 0; i < cols.Length; i++)
            {
                characters.Add(cols[i].GetComponent<MMonster>());
            }

            MPtSkill.Send(MProtocolManager.SendByteBuffer, skillId, skillType, characters);
        }
    }
}
