// Stands in for UniBulletHell's UbhBaseShot as this game changed it: the owner ids and flags set on a shot
// are copied onto the MBullet of every bullet it fires. It is in the game assembly because it uses MBullet
// and WeaponElementType; the rest of the asset's stand-in is stubs/Plugins/UniBulletHell.cs.
using System.Collections;
using UnityEngine;

public abstract class UbhBaseShot : MonoBehaviour {
  [Header("===== Common Settings =====")]
  public GameObject m_bulletPrefab;
  public int m_bulletNum = 10;
  public float m_bulletSpeed = 2f;
  /// <summary>
  /// Seconds until a fired bullet that hit nothing goes back to the pool; below 0 it never does.
  /// </summary>
  public float m_autoReleaseTime = 10f;

  public int bulletId;
  public int bulletIndex;
  public int skillBulletId;
  public int monsterId;
  public bool isMonster;
  public bool isPlayerBullet;
  public bool isSkillBullet;
  public bool isLocal;
  public WeaponElementType elementType;
  public Vector3 m_targetPosition;
  public Transform m_homingTarget;

  public abstract void Shot();

  public virtual void SetTarget(Transform target, Vector3 position) {
    m_targetPosition = target ? target.position : position;
  }

  /// <summary>
  /// The bullets are the hero's; only the local hero's bullets report hits.
  /// </summary>
  public void SetPlayerBulletPrefab(bool isLocal) {
    this.isLocal = isLocal;
  }

  /// <summary>
  /// The bullets are a monster's; no client reports them as its own.
  /// </summary>
  public void SetMonsterBulletPrefab() {
    isLocal = false;
  }

  protected UbhBullet GetBullet(Vector3 position, Quaternion rotation) {
    if (m_bulletPrefab == null) {
      Debug.LogWarning("Cannot generate a bullet because BulletPrefab is not set.");
      return null;
    }
    return UbhObjectPool.instance.GetBullet(m_bulletPrefab, position, rotation);
  }

  /// <summary>
  /// Angle in degrees counter-clockwise from +x, speed in units per second.
  /// </summary>
  protected void ShotBullet(UbhBullet bullet, float speed, float angle) {
    foreach (MBullet b in bullet.GetComponentsInChildren<MBullet>()) {
      b.bulletId      = bulletId;
      b.bulletIndex   = bulletIndex;
      b.skillBulletId = skillBulletId;
      b.monsterId     = monsterId;
      b.isMonster     = isMonster;
      b.isSkillBullet = isSkillBullet;
      b.isLocal       = isLocal;
      b.elementType   = elementType;
    }
    // The laser bullet fires through its own Shot, which does not override a base method.
    UbhLaserBullet laser = bullet as UbhLaserBullet;
    if (laser != null) {
      laser.Shot(this, speed, angle, 0f, 0f, false, 0f, 0f, false, 0f, false, null, 0f);
      return;
    }
    bullet.Shot(speed, angle);
  }

  protected void AutoReleaseBullet(UbhBullet bullet) {
    if (m_autoReleaseTime < 0f)
      return;
    bullet.StartCoroutine(AutoReleaseCoroutine(bullet, m_autoReleaseTime));
  }

  // Runs on the bullet, so releasing it earlier stops this.
  static IEnumerator AutoReleaseCoroutine(UbhBullet bullet, float time) {
    yield return UbhUtil.WaitForSeconds(time);
    bullet.AutoRelease();
    UbhObjectPool.instance.ReleaseBullet(bullet);
  }

  /// <summary>
  /// Fired/finished callbacks: the game registers none.
  /// </summary>
  protected void FiredShot() {
  }

  protected void FinishedShot() {
  }
}
