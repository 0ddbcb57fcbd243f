/*
 * Shows boss progress from server messages on a slider. Once the ratio reaches 1, it stops
 * position syncing for the local player and enters dungeon 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class MProgressSystem : MonoBehaviour{
    public Slider progress;
    // Use this for initialization
    void Start () {
        MProtocolManager.Register(ProtoID.MSG_BOSS_PROGRESS, Callback);
    }

    void Callback(object proto)
    {
        MPtBossProgress bossProgress = proto as MPtBossProgress;
        progress.value = bossProgress.value/MConfig.Config.constant[12].value;
        if (progress.value >= 1)
        {
            MPlayerManager.instance.localPlayer.StopSyncPosition();
            MonoSingleton<MSceneManager>.instance.EnterDungeon(2);
        }
    }
}
