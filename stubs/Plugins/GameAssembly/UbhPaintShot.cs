// Stands in for UniBulletHell's UbhPaintShot (the base of UbhPaintLockOnShot). It is in the game assembly
// because its base, UbhBaseShot, is.
using System.Collections;
using UnityEngine;

[AddComponentMenu("UniBulletHell/Shot Pattern/Paint Shot")]
/// <summary>
/// 描绘弹幕
/// </summary>
/// <seealso cref="UbhBaseShot" />
public class UbhPaintShot : UbhBaseShot {
  [Header("===== PaintShot Settings =====")]
  /// <summary>
  /// The picture: one text line per bullet line, '*' where a bullet goes.
  /// </summary>
  public TextAsset m_paintDataText;
  public float m_paintCenterAngle = 180f;
  public float m_betweenAngle = 3f;
  public float m_nextLineDelay = 0.1f;

  public override void Shot() {
    StartCoroutine(ShotCoroutine());
  }

  /// <summary>
  /// The last text line goes first; columns are m_betweenAngle apart with the widest line centred on
  /// m_paintCenterAngle, and each further line waits m_nextLineDelay seconds.
  /// </summary>
  IEnumerator ShotCoroutine() {
    string[] lines = m_paintDataText ? m_paintDataText.text.Replace("\r", "").Split('\n') : new string[0];
    if (m_bulletSpeed <= 0f || lines.Length == 0) {
      Debug.LogWarning("Cannot shot because BulletSpeed or PaintDataText is not set.");
      yield break;
    }
    int width = 0;
    foreach (string line in lines) {
      width = Mathf.Max(width, line.Length);
    }
    for (int row = lines.Length - 1; row >= 0; row--) {
      for (int col = 0; col < lines[row].Length; col++) {
        if (lines[row][col] != '*') {
          continue;
        }
        UbhBullet bullet = GetBullet(transform.position, transform.rotation);
        if (bullet == null) {
          yield break;
        }
        float angle = m_paintCenterAngle + ((width - 1) / 2f - col) * m_betweenAngle;
        ShotBullet(bullet, m_bulletSpeed, angle);
        AutoReleaseBullet(bullet);
      }
      if (0 < row && 0f < m_nextLineDelay) {
        yield return UbhUtil.WaitForSeconds(m_nextLineDelay);
      }
    }
  }
}
