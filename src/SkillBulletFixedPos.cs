/*
 * Fires a bullet pattern from a chosen point. Init loads the pattern the same way the other bullet
 * skills do. Begin plays the animation, sends the begin packet from the local copy only, moves the
 * shot to the point plus bulletOffset, and aims it one unit farther along the line from the player
 * through that point.
 */
using UnityEngine;

/// <summary>
/// 定点发射技能
/// </summary>
public class SkillBulletFixedPos : MSkillBase
{
    //子弹ID
    public int bulletPatternId;
    //子弹初始偏移
    public Vector3 bulletOffset = Vector3.zero;
    UbhBaseShot shot;
    private Transform bulletPosition;
    public override void Init(Player player)
    {
        base.Init(player);
        bulletPosition = localPlayer.transform;
        if (bulletPatternId != 0)
        {
            GameObject go = ResourceManager.LoadPrefabFromBundle("bulletpattern", "p", bulletPatternId) as GameObject;
            if (go == null)
            {
                Debug.LogError(string.Format("bulletPatternId null :{0}", bulletPatternId));
                return;
            }
            GameObject pattern = GameObject.Instantiate(go, localPlayer.transform.position, Quaternion.identity, transform);
            shot = pattern.GetComponent<UbhBaseShot>();
            shot.isPlayerBullet = true;
            shot.bulletId = bulletPatternId;
            shot.isSkillBullet = true;
            shot.skillBulletId = (int)MConfig.Config.player_skill[skillId].param[0];
            shot.SetPlayerBulletPrefab(isLocal);
        }
        else
        {
            Debug.LogWarning("invalid bullet pattern id");
        }

    }

    public override void Begin(Vector3 pos, int param = 0)
    {
        if (animator != null)
        {
            animator.SetTrigger("play");
        }
        if (isLocal)
        {
            // Only the local copy calls base Begin, which sends the begin packet and spends power.
            base.Begin(pos, 0);
        }
        Vector3 dir = (pos - bulletPosition.position);
        // If the point equals the player position, Normalize leaves a zero vector and the target
        // is the point itself.
        dir.Normalize();
        // Both local and remote copies apply bulletOffset to the chosen point.
        shot.transform.position = pos + bulletOffset;
        // With the player at (0,0) and the point at (3,4), dir is (0.6,0.8) and the target is
        // (3.6,4.8), while the shot sits at (3,4) plus the offset.
        shot.m_targetPosition = pos + dir;
        shot.Shot();

    }
}
