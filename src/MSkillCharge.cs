/*
 * Dashes the player along a direction. Begin settles the direction and pauses position sync,
 * stopping it locally and disabling updates on remote copies. It then rotates the effect to match,
 * cuts the configured distance short at any hitLayer obstacle, and tweens the player there at 5
 * units a second. When the tween completes, sync is restored and the effect is hidden, and while
 * the effect is active the local copy reports each monster it touches.
 */
using UnityEngine;

/// <summary>
/// 冲刺技能
/// </summary>
public class MSkillCharge : MSkillBase
{
    [SerializeField]
    private LayerMask hitLayer;

    public override void Begin(Vector3 v, int param = 0)
    {
        if (isLocal)
        {
            if (v == Vector3.zero)
            {
                v = MPlayerManager.instance.localPlayer.moveDirection;
            }
            localPlayer.StopSyncPosition();
        }
        else
        {
            localPlayer.DisableUpdateSyncPosition();
        }
        base.Begin(v, 0);
        gameObject.SetActive(true);

        float rotationAngle = 0;
        // Vector2.Angle returns 0 to 180 degrees, so the sign comes from y, and (0,-1) gives -90.
        if (v.y > 0)
        {
            rotationAngle = Vector2.Angle(v, Vector2.right);
        }
        else
        {
            rotationAngle = -Vector2.Angle(v, Vector2.right);
        }
        transform.rotation = Quaternion.Euler(Vector3.forward * rotationAngle);

        float distance = MConfig.Config.player_skill[skillId].param[0];

        RaycastHit2D rayHit = Physics2D.Raycast(localPlayer.transform.position, v, distance, (int)hitLayer);
        if (rayHit)
        {
            distance = rayHit.distance;
        }

        Move(v, distance);
    }

    private void Move(Vector3 d, float distance)
    {
        // Travel time is the distance divided by 5, so 4 units takes 0.8 seconds.
        float moveTime = distance / 5.0f;
        if (isLocal)
        {
            // The player stops 0.3 units before the distance, so an obstacle hit at 2 units leaves
            // the player 1.7 units along.
            LeanTween.move(localPlayer.gameObject, localPlayer.transform.position + d.normalized * (distance - 0.3f), moveTime).setOnComplete(() =>
            {
                localPlayer.StartSyncPosition();
                gameObject.SetActive(false);
            });
        }
        else
        {
            LeanTween.move(localPlayer.gameObject, localPlayer.transform.position + d.normalized * (distance - 0.3f), moveTime).setOnComplete(() =>
            {
                localPlayer.EnableUpdateSyncPosition(localPlayer.transform.position);
                gameObject.SetActive(false);
            });
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        MMonster m = col.GetComponent<MMonster>();
        if (m != null && isLocal)
        {
            // Each touched monster is sent by key at once, through the shared protocol buffer
            // rather than this skill's builder.
            MPtSkill.Send(MProtocolManager.SendByteBuffer, skillId, skillType, m.key);
        }
    }
}
