/*
 * Spawns an object at this skill's own position, ignoring the passed point. It passes the object
 * the local flag, the skill id, the configured time in seconds and param[1] as a distance.
 */
using UnityEngine;

/// <summary>
/// 生成栅栏技能
/// </summary>
public class SkillSpawn : MSkillBase
{
    public GameObject prefabSpawn;
    public override void Begin(Vector3 pos, int param = 0)
    {
        base.Begin(transform.position, 0);

        SkillSpawnObject skillSpawnObject = Instantiate(prefabSpawn, transform.position, Quaternion.identity).GetComponent<SkillSpawnObject>();
        // A spawned object without SkillSpawnObject gets no setup.
        if(skillSpawnObject != null){
            MConfig.conf_player_skill skillInfo = MConfig.Config.player_skill[skillId];

            float time = skillInfo.time / 1000.0f;
            float distance = skillInfo.param[1];
            skillSpawnObject.Init(isLocal, skillId, time, distance);
        }
       
    }

}
