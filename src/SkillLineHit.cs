/*
 * Raises a line of spikes from where the player stood. Every interval seconds a new hit object
 * appears farther along the direction, until the configured time stops the repeat and hides this
 * object.
 */
using UnityEngine;

/// <summary>
/// 地刺技能
/// </summary>
public class SkillLineHit : MSkillBase
{
    public GameObject prefabBullet;
    public override void Begin(Vector3 pos, int param = 0)
    {
        base.Begin(pos, 0);
        gameObject.SetActive(true);
        Vector3 startPosition = localPlayer.transform.position;
        // pos is treated as a direction and normalized.
        Vector3 direction = pos.normalized;

        MConfig.conf_player_skill skillInfo = MConfig.Config.player_skill[skillId];

        float time = skillInfo.time / 1000.0f;
        float interval = skillInfo.param[0];
        float speed = skillInfo.param[1];

        float count = 0;

        StopAllCoroutines();
        Delay(time, () => {
            StopAllCoroutines();
            gameObject.SetActive(false);
        });
        DelayRepeat(0, interval, () =>
        {
            count++;
            // Spike n sits n × interval × speed away, so an interval of 0.2 and a speed of 5 put
            // the spikes 1, 2 and 3 units out.
            SkillLineHitObject obj =  Instantiate(prefabBullet, startPosition + count * interval * speed * direction, Quaternion.identity).GetComponent<SkillLineHitObject>();
            obj.Init(isLocal,skillId,skillType);
        });
    }
}
