/*
 * When the local player touches this trigger, stops its position sync, resets it, then enters
 * dungeon dungeonKey.
 */
using UnityEngine;

public class MDungeonEntry : MonoBehaviour
{
    public int sceneIndex = 0;
    public int dungeonKey = 1;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(MTag.LocalPlayer))
        {
            col.GetComponent<Player>().StopSyncPosition();
            col.GetComponent<Player>().Reset();
            MSceneManager.instance.EnterDungeon(dungeonKey);
            
        }
    }
}
