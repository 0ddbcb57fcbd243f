/*
 * Fires a ring of m_bulletNum bullets from this object's position at angles spaced evenly over a
 * full turn. It then reports the shot as fired and as finished.
 */
using UnityEngine;
using UnityEngine.Serialization;

[AddComponentMenu("UniBulletHell/Shot Pattern/Circle Shot")]
/// <summary>
/// 圆形弹幕
/// </summary>
/// <seealso cref="UbhBaseShot" />
public class UbhCircleShot : UbhBaseShot {
  public override void Shot() {
    if (!(0 < m_bulletNum && 0 <= m_bulletSpeed)) {
      Debug.LogWarning("Cannot shot because BulletNum or BulletSpeed is not set.");
      return;
    }
    // With 8 bullets the step is 45, so the angles are 0, 45, …, 315; the float cast keeps
    // fractional steps such as 360/7.
    float offsetAngle = 360 / (float)m_bulletNum;
    for (int i = 0; i < m_bulletNum; i++) {
      UbhBullet bullet = GetBullet(transform.position, transform.rotation);
      if (bullet == null) {
        // If no bullet is returned, the ring stays partial, but FiredShot and FinishedShot still
        // run.
        break;
      }
        float shotAngle = offsetAngle * i;
        ShotBullet(bullet, m_bulletSpeed, shotAngle);
      AutoReleaseBullet(bullet);
    }
    FiredShot();
    FinishedShot();
  }
}
