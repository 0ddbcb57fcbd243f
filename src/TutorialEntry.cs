/*
 * When the local player touches this trigger, stops position sync, resets the player and asks the
 * server to leave the single dungeon. A later MSG_DUNGEON_SINGLE reply enters the dungeon named by
 * its key.
 */
using UnityEngine;

public class TutorialEntry : MMonoBehaviour
{
    void Start()
    {
        RegisterMsg(ProtoID.MSG_DUNGEON_SINGLE, OnSingleDungeon);
    }

    void Destroy()
    {
        RemoveAllEventAndMsg();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag(MTag.LocalPlayer))
        {
            col.GetComponent<Player>().StopSyncPosition();
            col.GetComponent<Player>().Reset();
            MProtocolManager.Send(ProtoID.MSG_EXIT_SINGLE_DUNGEON);
        }
    }

    void OnSingleDungeon(object p)
    {
        MPtSingleDungeon proto = p as MPtSingleDungeon;
        MSceneManager.instance.EnterDungeon(proto.dungeonKey);
    }

}
