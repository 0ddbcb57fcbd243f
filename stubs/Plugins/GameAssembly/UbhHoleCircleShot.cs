// Stands in for UniBulletHell's UbhHoleCircleShot (the base of UbhHoleCircleLockOnShot). It is in the game
// assembly because its base, UbhBaseShot, is.
using UnityEngine;

[AddComponentMenu("UniBulletHell/Shot Pattern/Hole Circle Shot")]
/// <summary>
/// 有洞圆形弹幕
/// </summary>
/// <seealso cref="UbhBaseShot" />
public class UbhHoleCircleShot : UbhBaseShot {
  [Header("===== HoleCircleShot Settings =====")]
  public float m_holeCenterAngle = 0f;
  public float m_holeSize = 20f;

  /// <summary>
  /// Spaced like the circle shot from 0 degrees, leaving out the bullets within half of m_holeSize of
  /// m_holeCenterAngle.
  /// </summary>
  public override void Shot() {
    if (!(0 < m_bulletNum && 0 <= m_bulletSpeed)) {
      Debug.LogWarning("Cannot shot because BulletNum or BulletSpeed is not set.");
      return;
    }
    float shiftAngle = 360f / m_bulletNum;
    for (int i = 0; i < m_bulletNum; i++) {
      float angle = shiftAngle * i;
      // Distance to the hole centre the short way round, 0..180.
      float fromHole = Mathf.Abs(((angle - m_holeCenterAngle) % 360f + 540f) % 360f - 180f);
      if (fromHole <= m_holeSize / 2f) {
        continue;
      }
      UbhBullet bullet = GetBullet(transform.position, transform.rotation);
      if (bullet == null) {
        break;
      }
      ShotBullet(bullet, m_bulletSpeed, angle);
      AutoReleaseBullet(bullet);
    }
  }
}
