/*
 * Turns each assigned shot into a player skill bullet, fires every shot on a repeating interval,
 * and destroys the object once its lifetime ends. The trigger callbacks keep a set of the
 * transforms currently inside this object's trigger. In lock-on mode, each shot is aimed at the
 * nearest of those transforms that is not dying.
 */
using MConfig;
using System.Collections.Generic;
using UnityEngine;

public class SkillSpawnObject : MMonoBehaviour
{
    public UbhBaseShot[] shots;
    public bool isLockon = false;

    private HashSet<Transform> nearbyMonsters = new HashSet<Transform>();

    public void Init(bool isLocal, int skillId, float lifetime, float interval)
    {
        for (int i = 0; i < shots.Length; i++)
        {
            if (shots[i] != null)
            {
                shots[i].isPlayerBullet = true;
                shots[i].isSkillBullet = true;
                // The bullet id is the skill config's first param, truncated to int.
                shots[i].skillBulletId = (int)Config.player_skill[skillId].param[0];
                shots[i].SetPlayerBulletPrefab(isLocal);
            }
        }

        Delay(lifetime, () =>
        {
            StopAllCoroutines();
            Destroy(gameObject);
        });

        // Init fires nothing itself; shots go out only from this repeating callback.
        DelayRepeat(interval, interval, () =>
        {
            for (int i = 0; i < shots.Length; i++)
            {
                if (shots[i] != null)
                {
                    if (isLockon)
                    {
                        // The nearest target is searched again for each shot in the volley. When
                        // nothing is found, the shot keeps its previous target position.
                        Transform target = GetClosestMonster();
                        if (target != null)
                        {
                            shots[i].m_targetPosition = target.position;
                        }
                    }
                    shots[i].Shot();
                }
            }
        });
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // No filter is applied here, but GetClosestMonster reads an MMonster component from every
        // entry, so colliders reaching this trigger are expected to carry one.
        nearbyMonsters.Add(col.transform);
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        nearbyMonsters.Remove(col.transform);
    }


    public Transform GetClosestMonster()
    {
        Transform closestMonster = null;
        float distSqr = Mathf.Infinity;
        float len = 0;
        foreach (Transform monster in nearbyMonsters)
        {
            // Destroyed transforms compare equal to null in Unity and are skipped, as are dying
            // monsters.
            if (monster == null || monster.GetComponent<MMonster>().isDying)
            {
                continue;
            }
            // Squared distance keeps the same ordering without a square root.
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
