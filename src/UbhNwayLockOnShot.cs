/*
 * Before the inherited n-way shot fires, it turns m_centerAngle from this object toward the stored
 * target position, so the spread is centered on the target.
 */
using UnityEngine;

[AddComponentMenu("UniBulletHell/Shot Pattern/nWay Shot (Lock On)")]
/// <summary>
/// N方向弹幕
/// </summary>
/// <seealso cref="UbhNwayShot" />
public class UbhNwayLockOnShot : UbhNwayShot {
  public override void Shot() {
    AimTarget();
    base.Shot();
  }
    
  /// <summary>
  /// 自分をターゲットの方向に向ける
  /// </summary>
  private void AimTarget() {
    m_centerAngle = UbhUtil.GetZangleFromTwoPosition(transform, m_targetPosition);
  }
}
