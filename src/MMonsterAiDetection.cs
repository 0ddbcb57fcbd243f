/*
 * Keeps a set of monsters inside this object's trigger area and sends their distances once a
 * second through MPtMonsterDetectionDistance, unless the set is empty or pause is set. Unity calls
 * OnEnable before Start, so the coroutine is normally started in OnEnable, and Start only starts
 * one if none exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MMonsterAiDetection : MonoBehaviour
{
    public bool pause;
    HashSet<MMonster> monsters = new HashSet<MMonster>();
    Coroutine ca;

    FlatBufferBuilder builder = new FlatBufferBuilder(1024);
    private WaitForSeconds wait = new WaitForSeconds(1);

    void Start()
    {
        if (ca == null) ca = StartCoroutine(SendMonsterDistance());
    }

    private void OnEnable()
    {
        // Restarting on every enable keeps only one send loop running.
        StopAllCoroutines();
        pause = false;
        ca = StartCoroutine(SendMonsterDistance());
    }

    public void StopSendMonsterDistance()
    {
        pause = true;
        StopCoroutine(ca);
    }

    public void ReSendMonsterDistance()
    {
        pause = false;
        ca = StartCoroutine(SendMonsterDistance());
    }

    IEnumerator SendMonsterDistance()
    {
        while (true)
        {
            if (monsters.Count > 0 && !pause)
            {
                MPtMonsterDetectionDistance.Send(builder, transform.position, monsters);
            }
            yield return wait;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        MMonster mst = col.GetComponent<MMonster>();
        // At most 50 monsters are tracked, and any that enter after that are not tracked.
        if (monsters.Count < 50 && mst != null)
        {
            monsters.Add(mst);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        monsters.Remove(col.GetComponent<MMonster>());
    }

    public void ClearMonster()
    {
        monsters.Clear();
    }
}
