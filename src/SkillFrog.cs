/*
 * Turns the player into a frog: it hides the costume and creates a frog under the player, then
 * after the configured time shows the costume again and destroys the frog.
 */
using UnityEngine;

/// <summary>
/// 青蛙技能
/// </summary>
public class SkillFrog : MSkillBase
{
    public GameObject prefabFrog;
    public override void Begin(Vector3 v, int param = 0)
    {
        base.Begin(v, 0);
        gameObject.SetActive(true);
        localPlayer.HideCostume();
        GameObject frog = GameObject.Instantiate(prefabFrog, localPlayer.transform);

        MConfig.conf_player_skill skillInfo = MConfig.Config.player_skill[skillId];
        // Milliseconds are converted to seconds.
        float time = skillInfo.time / 1000.0f;

        Delay(time, () =>
        {
            localPlayer.ShowCostume();
            Destroy(frog);
        });
    }

}
