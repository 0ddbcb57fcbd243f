/*
 * Centers the inherited over-take n-way pattern on the stored target position by setting
 * m_centerAngle before firing.
 */
using UnityEngine;

[AddComponentMenu("UniBulletHell/Shot Pattern/Over Take nWay Shot (Lock On)")]
/// <summary>
/// 超车N方向弹幕
/// </summary>
/// <seealso cref="UbhOverTakeNwayShot" />
public class UbhOverTakeNwayLockOnShot : UbhOverTakeNwayShot {
  public override void Shot() {
    m_centerAngle = UbhUtil.GetZangleFromTwoPosition(transform, m_targetPosition);
    base.Shot();
  }
}
