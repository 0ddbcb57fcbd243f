/*
 * Fires a bullet pattern at the nearest monster. Init loads the pattern the same way the other
 * bullet skills do. The local copy asks the player's shoot detection for the closest monster, then
 * either locks the shot onto it or fires along the move direction, and sends that direction
 * through base Begin. Remote copies fire toward the player position plus the received direction.
 */
using UnityEngine;

/// <summary>
/// 朝向最近的敌人的子弹类技能
/// </summary>
public class SkillBulletLockon : MSkillBase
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
                Debug.LogError(string.Format("bulletPatternId null :{0}", bulletPatternId));
                return;
            }
            GameObject pattern = GameObject.Instantiate(go, bulletPosition.position, Quaternion.identity, transform);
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

    public override void Begin(Vector3 v, int param = 0)
    {
        if (isLocal)
        {
            Transform closestMonster = localPlayer.shootDetection.GetClosestMonster();
            // A Transform tests false when it is null or has been destroyed.
            if (closestMonster)
            {
                // This is a unit direction, so a monster at (3,4) seen from (0,0) gives (0.6,0.8).
                Vector3 d = (closestMonster.position - bulletPosition.position).normalized;
                shot.SetTarget(closestMonster, d);
                shot.Shot();
                // Base Begin runs after firing and puts this direction, not a position, into the
                // begin packet.
                base.Begin(d, 0);
            }
            else
            {
                shot.m_targetPosition = bulletPosition.position + localPlayer.moveDirection;
                shot.Shot();
                base.Begin(localPlayer.moveDirection, 0);
            }
        }
        else
        {
            // Remote copies add v to the player position, so they match the local direction but
            // not the lock-on.
            shot.m_targetPosition = bulletPosition.position + v;
            shot.Shot();
        }

    }
}
