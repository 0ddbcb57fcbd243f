/*
 * Fires a bullet pattern from the player. Init loads the pattern prefab by id, creates it as a
 * child of this object and marks its shot as a player skill bullet, taking the skill bullet id
 * from the config. Begin sends the begin packet through the base class and fires toward the player
 * position plus the given direction.
 */
using UnityEngine;

/// <summary>
/// 子弹类技能
/// </summary>
public class MSkillBullet : MSkillBase
{
    //子弹ID
    public int bulletPatternId;
    protected UbhBaseShot shot;
    protected Transform bulletPosition;

    public override void Init(Player player)
    {
        base.Init(player);
        bulletPosition = localPlayer.transform;
        if (bulletPatternId != 0)
        {
            GameObject go = ResourceManager.LoadPrefabFromBundle("bulletpattern", "p", bulletPatternId) as GameObject;
            if (go == null)
            {
                Debug.LogError(string.Format("bullet id null:{0}", bulletPatternId));
                return;
            }
            GameObject pattern = GameObject.Instantiate(go, bulletPosition.position, Quaternion.identity, transform);
            shot = pattern.GetComponent<UbhBaseShot>();
            shot.isPlayerBullet = true;
            shot.bulletId = bulletPatternId;
            shot.isSkillBullet = true;
            // param[0] of the skill config holds the skill bullet id and is cast to int.
            shot.skillBulletId = (int)MConfig.Config.player_skill[skillId].param[0];
            shot.SetPlayerBulletPrefab(isLocal);
        }
        else
        {
            Debug.LogWarning("invalid bullet pattern id");
        }
    }

    public override void Begin(Vector3 v, int param = 0)
    {
        // A zero direction on the local copy falls back to the player's move direction.
        if (isLocal && v == Vector3.zero)
        {
            v = MPlayerManager.instance.localPlayer.moveDirection;
        }
        base.Begin(v, 0);
        if (animator != null)
        {
            animator.SetTrigger("play");
        }

        // The target is offset from the player by v, so a player at (2,0) with v (0,1) aims at
        // (2,1).
        shot.m_targetPosition = bulletPosition.position + v;
        shot.Shot();

    }
}
