/*
 * Short teleport. The local copy pauses position sync, moves the player 1.5 times the move
 * direction, or stops short of the first hitLayer obstacle in the way, sends the landing point and
 * resumes sync. Remote copies jump to the received point and hold off sync updates for half a
 * second.
 */
using UnityEngine;

/// <summary>
/// 闪现技能
/// </summary>
public class MSkillBlink : MSkillBase
{
    [SerializeField]
    GameObject animationBlinkStepOne, animationBlinkStepTwo;
    [SerializeField]
    private LayerMask hitLayer;
    public override void Begin(Vector3 v, int param = 0)
    {
        // The start effect plays only when both effect prefabs are set.
        if (animationBlinkStepOne != null && animationBlinkStepTwo != null)
        {
            GameObject.Instantiate(animationBlinkStepOne, localPlayer.transform.position, Quaternion.identity);
        }
        if (isLocal)
        {
            localPlayer.StopSyncPosition();
            Vector3 dist = (localPlayer.moveDirection) * 1.5f;

            RaycastHit2D rayHit = Physics2D.Raycast(localPlayer.transform.position, dist, dist.magnitude, (int)hitLayer);
            if (!rayHit)
            {
                // With no hit the full step is taken, so direction (1,0) moves the player 1.5
                // units right.
                localPlayer.transform.position += dist;
                MPtSkillBegin.Send(builder, skillId, localPlayer.transform.position.x, localPlayer.transform.position.y);
                GameObject.Instantiate(animationBlinkStepOne, localPlayer.transform.position, Quaternion.identity);
            }
            else
            {
                // After a hit the player lands half a direction back from the hit point, so
                // direction (1,0) with a hit at (4,0) lands at (3.5,0).
                localPlayer.transform.position = (Vector3)rayHit.point - localPlayer.moveDirection * 0.5f;
                GameObject.Instantiate(animationBlinkStepOne, localPlayer.transform.position, Quaternion.identity);
                MPtSkillBegin.Send(builder, skillId, localPlayer.transform.position.x, localPlayer.transform.position.y);
            }

            localPlayer.StartSyncPosition();
            // Base Begin is never called here, so this method sends the packet and spends the
            // power itself.
            CostSkillPower();
        }
        else
        {
            localPlayer.DisableUpdateSyncPosition();
            localPlayer.transform.position = v;
            localPlayer.DelayEnableUpdateSyncPosition(0.5f,v);
        }
    }

}
