/*
 * Turns the inherited paint pattern's center angle from this object toward the stored target
 * position, then fires it.
 */
using UnityEngine;

[AddComponentMenu("UniBulletHell/Shot Pattern/Paint Shot (Lock On)")]
/// <summary>
/// 描绘弹幕
/// </summary>
/// <seealso cref="UbhPaintShot" />
public class UbhPaintLockOnShot : UbhPaintShot {
  public override void Shot() {
    // m_paintCenterAngle を正面に設定する
    m_paintCenterAngle = UbhUtil.GetZangleFromTwoPosition(transform, m_targetPosition);
    base.Shot();
  }
}
