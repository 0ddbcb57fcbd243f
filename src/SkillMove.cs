/*
 * Lunges the player along a direction. Like the dash, it pauses position sync, rotates the effect,
 * cuts the configured distance short at the first hitLayer obstacle and tweens the player. Here
 * the tween lasts the configured time rather than moving at a fixed speed. On the local copy, each
 * monster touched is reported by key.
 */
using UnityEngine;

/// <summary>
/// 突进技能
/// </summary>
public class SkillMove : MSkillBase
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

        float distance = MConfig.Config.player_skill[skillId].param[0];
        float speed = MConfig.Config.player_skill[skillId].param[1];
        // The config time is in milliseconds and is converted at the Move call.
        float time = MConfig.Config.player_skill[skillId].time;
        // Move uses d normalized, so a positive speed changes only the length of d, not where the
        // player lands.
        Vector3 d = v * speed;
        float rotationAngle = 0;
        if (d.y > 0)
        {
            rotationAngle = Vector2.Angle(d, Vector2.right);
        }
        else
        {
            rotationAngle = -Vector2.Angle(d, Vector2.right);
        }
        transform.rotation = Quaternion.Euler(Vector3.forward * rotationAngle);

        RaycastHit2D rayHit = Physics2D.Raycast(localPlayer.transform.position, d, distance, (int)hitLayer);
        if (rayHit)
        {
            distance = rayHit.distance;
        }


        Move(d, distance,time / 1000.0f);
    }

    private void Move(Vector3 d, float distance,float time)
    {
        // Every lunge is logged with its vector, distance and time.
        Debug.LogFormat("d {0} distance {1} time {2} ", d, distance, time);
        if (isLocal)
        {
            // With a distance of 3 and a time of 500 ms, the player covers 2.7 units in 0.5 s.
            LeanTween.move(localPlayer.gameObject, localPlayer.transform.position + d.normalized * (distance - 0.3f), time).setOnComplete(() =>
            {
                localPlayer.StartSyncPosition();
                gameObject.SetActive(false);
            });
        }
        else
        {
            LeanTween.move(localPlayer.gameObject, localPlayer.transform.position + d.normalized * (distance - 0.3f), time).setOnComplete(() =>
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
            MPtSkill.Send(MProtocolManager.SendByteBuffer, skillId, skillType, m.key);
        }
    }
}
