using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger area around the player that keeps the monsters inside it, so the player can aim at
/// the closest one.
/// </summary>
public class MPlayerDetectionArea : MonoBehaviour
{
    private HashSet<Transform> nearbyMonsters = new HashSet<Transform>();

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(MTag.Monster))
        {
            nearbyMonsters.Add(col.transform);
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        nearbyMonsters.Remove(col.transform);
    }

    /// <summary>
    /// Returns null when no tracked monster is alive. Destroyed entries and dying monsters are
    /// skipped; squared distances keep the same order without a square root.
    /// </summary>
    public Transform GetClosestMonster()
    {
        Transform closestMonster = null;
        float distSqr = Mathf.Infinity;
        float len = 0;
        foreach (Transform monster in nearbyMonsters)
        {
            if (monster == null || monster.GetComponent<MMonster>().isDying)
            {
                continue;
            }
            len = (monster.position - transform.position).sqrMagnitude;
            if (len < distSqr)
            {
                closestMonster = monster;
                distSqr = len;
            }
        }
        return closestMonster;
    }
}
