/*
 * Fires m_bulletNum bullets one after another along m_angle, waiting m_betweenDelay seconds
 * between bullets. It reports each bullet as fired and the whole pattern as finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

[AddComponentMenu("UniBulletHell/Shot Pattern/Linear Shot")]
/// <summary>
/// 直线型弹幕
/// </summary>
/// <seealso cref="UbhBaseShot" />
public class UbhLinearShot : UbhBaseShot {
  [Header("===== LinearShot Settings =====")]
  [Range(0, 360)]
  [FormerlySerializedAs("_Angle")]
  public float m_angle = 180;
  [FormerlySerializedAs("_BetweenDelay")]
  public float m_betweenDelay = 0.1f;
  public override void Shot() {
    StartCoroutine(ShotCoroutine());
  }

  IEnumerator ShotCoroutine() {
    for (int i = 0; i < m_bulletNum; i++) {
      // No wait comes before the first bullet, and a delay of zero or less fires every bullet in
      // the same frame.
      if (0 < i && 0 < m_betweenDelay) {
        yield return UbhUtil.WaitForSeconds(m_betweenDelay);
      }

      UbhBullet bullet = GetBullet(transform.position, transform.rotation);
      if (bullet == null)
      {
        break;
      }

      ShotBullet(bullet, m_bulletSpeed, m_angle);
      AutoReleaseBullet(bullet);

      FiredShot();
    }

    FinishedShot();
  }
}
