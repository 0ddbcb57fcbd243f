/*
 * Fires one laser bullet from this object and hands it its start, its optional end transform, its
 * width and length, and the direction toward the stored target position. It then passes the bullet
 * on to be shot and auto-released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("UniBulletHell/Shot Pattern/Laser Shot")]
/// <summary>
/// 激光弹幕
/// </summary>
/// <seealso cref="UbhBaseShot" />
public class UbhLaserShot : UbhBaseShot {
  private Transform targetTransform;
  [Header("===== LaserShot Settings =====")]
  /// <summary>
  /// 激光的宽度
  /// </summary>
  public float laserWidth  = 0.1f;
  /// <summary>
  /// 激光长度
  /// </summary>
  public float laserLength = 0.1f;

  /// <summary>
  /// A non-null target is stored as a transform and leaves m_targetPosition as it was; otherwise
  /// only the position is stored, and any earlier target transform stays set.
  /// </summary>
  public override void SetTarget(Transform target, Vector3 position) {
    if (target) {
      targetTransform = target;
    }
    else {
      m_targetPosition = position;
    }
  }
  
  public override void Shot() {
    StartCoroutine(ShotCoroutine());
  }

  IEnumerator ShotCoroutine() {
    UbhLaserBullet bullet = GetBullet(transform.position, transform.rotation) as UbhLaserBullet;
    if (bullet == null) {
      yield break;
    }
    // 设置激光的起始、终点
    bullet.SetStartTransform(transform);
    bullet.SetEndTransform(targetTransform);
    bullet.laserWidth  = laserWidth;
    bullet.laserLength = laserLength;
    // 设置方向
    bullet.SetDirection(m_targetPosition - transform.position);
    // 发射了子弹
    ShotBullet(bullet, m_bulletSpeed, 0f);
    AutoReleaseBullet(bullet);
  }
}
