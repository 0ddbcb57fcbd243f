// Stands in for UniBulletHell's UbhNwayShot (the base of UbhNwayLockOnShot). It is in the game assembly
// because its base, UbhBaseShot, is.
using System.Collections;
using UnityEngine;

[AddComponentMenu("UniBulletHell/Shot Pattern/nWay Shot")]
/// <summary>
/// N方向弹幕
/// </summary>
/// <seealso cref="UbhBaseShot" />
public class UbhNwayShot : UbhBaseShot {
  [Header("===== NwayShot Settings =====")]
  public int m_wayNum = 5;
  public float m_centerAngle = 180f;
  public float m_betweenAngle = 10f;
  public float m_nextLineDelay = 0.1f;

  public override void Shot() {
    StartCoroutine(ShotCoroutine());
  }

  /// <summary>
  /// Lines of m_wayNum bullets, m_betweenAngle apart and centred on m_centerAngle, one line every
  /// m_nextLineDelay seconds until m_bulletNum bullets are out.
  /// </summary>
  IEnumerator ShotCoroutine() {
    if (m_bulletNum <= 0 || m_bulletSpeed <= 0f || m_wayNum <= 0) {
      Debug.LogWarning("Cannot shot because BulletNum or BulletSpeed or WayNum is not set.");
      yield break;
    }
    int wayIndex = 0;
    for (int i = 0; i < m_bulletNum; i++) {
      if (m_wayNum <= wayIndex) {
        wayIndex = 0;
        if (0f < m_nextLineDelay) {
          yield return UbhUtil.WaitForSeconds(m_nextLineDelay);
        }
      }
      UbhBullet bullet = GetBullet(transform.position, transform.rotation);
      if (bullet == null) {
        break;
      }
      float angle = m_centerAngle + (wayIndex - (m_wayNum - 1) / 2f) * m_betweenAngle;
      ShotBullet(bullet, m_bulletSpeed, angle);
      AutoReleaseBullet(bullet);
      wayIndex++;
    }
  }
}
