/*
 * Aims the inherited linear shot by setting m_angle from this object toward the stored target
 * position, then fires.
 */
using UnityEngine;

[AddComponentMenu("UniBulletHell/Shot Pattern/Linear Shot (Lock On)")]
/// <summary>
/// 线形弹幕
/// </summary>
/// <seealso cref="UbhLinearShot" />
public class UbhLinearLockOnShot : UbhLinearShot {
  public override void Shot() {
    AimTarget();
    base.Shot();
  }
  /// <summary>
  /// 自分をターゲットの方向に向ける
  /// </summary>
  private void AimTarget() {
    m_angle = UbhUtil.GetZangleFromTwoPosition(transform, m_targetPosition);
  }
}
