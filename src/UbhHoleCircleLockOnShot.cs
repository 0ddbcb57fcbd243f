/*
 * Just before the inherited hole circle shot fires, it sets the hole's center angle from this
 * object toward the stored target position.
 */
using UnityEngine;

[AddComponentMenu("UniBulletHell/Shot Pattern/Hole Circle Shot (Lock On)")]
/// <summary>
/// 有洞圆形弹幕
/// </summary>
/// <seealso cref="UbhHoleCircleShot" />
public class UbhHoleCircleLockOnShot : UbhHoleCircleShot {
  public override void Shot() {
    // m_holeCenterAngle を正面に設定する
    m_holeCenterAngle = UbhUtil.GetZangleFromTwoPosition(transform, m_targetPosition);
    base.Shot();
  }
}
