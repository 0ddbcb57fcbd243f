/*
 * Places a wall at the target point, turned to face along the line from the player, that destroys
 * itself after the configured time.
 */
using UnityEngine;

/// <summary>
/// 防守技能
/// </summary>
public class SkillDefenseWall : MSkillBase
{
    [SerializeField]
    GameObject prefabWall;

    public override void Begin(Vector3 v, int param = 0)
    {
        base.Begin(v, 0);

        Vector3 d = v - localPlayer.transform.position;

        float rotationAngle = 0;
        // The angle to up runs from 0 to 180 degrees and takes its sign from x, so a target
        // straight to the right gives -90, a clockwise turn.
        if (d.x > 0)
        {
            rotationAngle = -Vector2.Angle(d, Vector2.up);
        }
        else
        {
            rotationAngle = Vector2.Angle(d, Vector2.up);
        }

        GameObject wall = GameObject.Instantiate(prefabWall, v, Quaternion.Euler(Vector3.forward * rotationAngle));
        wall.GetComponent<Destroyer>().DelayDestroySelf(MConfig.Config.player_skill[skillId].time / 1000.0f);
    }

}
