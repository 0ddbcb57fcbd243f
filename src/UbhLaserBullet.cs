/*
 * Draws a laser as a two-point LineRenderer line from a start transform, either toward an end
 * transform or along a set direction, cut short at the first Wall or Obstacle hit within 10 units.
 * Shot runs once until the component is disabled. When an end transform exists and the attached
 * MBullet is local, Shot also hits every non-dying MMonster on the line and sends a hurt message
 * for each. While shooting, UpdateMove keeps the line's start on the start transform.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class UbhLaserBullet : UbhBullet {
  private LineRenderer lr;
  /// <summary>
  /// 线的起始点和终止点
  /// </summary>
  private Transform startTransform, endTransform;
  private Vector3 direction;
  private MBullet mBullet;
  public float laserLength = 1;
  public float laserWidth  = 1;
  /// <summary>
  /// 线上的点
  /// </summary>
  private Vector3[] positions = new Vector3[2];
  private void Awake() {
    lr      = GetComponent<LineRenderer>();
    mBullet = GetComponent<MBullet>();
  }

  public void SetStartTransform(Transform startTransform) {
    this.startTransform = startTransform;
  }
  public void SetEndTransform(Transform endTransform) {
    this.endTransform = endTransform;
  }
  public void SetDirection(Vector3 d) {
    direction = d;
  }
  private void OnDisable() {
    shooting = false;
  }

  public virtual void Shot(UbhBaseShot parentBaseShot, float speed, float angle, float accelSpeed, float accelTurn
                           , bool wave, float waveSpeed, float waveRangeSize
                           , bool pauseAndResume, float pauseTime, bool homing, Transform homingTarget, float homingAngleSpeed) {
    // The shooting flag turns repeat Shot calls into no-ops; OnDisable clears it so the bullet can
    // fire again after it is re-enabled.
    if (shooting)
      return;
    shooting = true;
    lr.widthMultiplier = laserWidth;
    // 如果起始点和终止点都存在
    if (endTransform) {
      // 方向为起始点和终止点的连线
      direction = (endTransform.position - startTransform.position).normalized;
      // 射线检测，碰到的第一个目标来设定激光长度
      RaycastHit2D hit = Physics2D.Raycast(startTransform.position, direction, 10, LayerMask.GetMask("Wall", "Obstacle"));
      // With no hit, laserLength keeps whatever value it already had, such as the one the shot
      // component assigned.
      if (hit) laserLength = hit.distance;
      // 如果是自己的敌机
      if (mBullet && mBullet.isLocal) {
        // 射线检测，打中的所有怪物
        var hits = Physics2D.LinecastAll(transform.position, transform.position + laserLength * direction, LayerMask.GetMask("Monster"));        
        for (int i = 0; i < hits.Length; i++) {
          if (hits[i]) {        
            // 找到了怪物的检测刚体
            var monster = hits[i].collider.GetComponent<MMonster>();    
            // 受击
            if (monster && !monster.isDying) {
              monster.BeHit(monster.transform.position, WeaponElementType.ELEMENT_NONE);              
              // 发送受击协议
              MPtHurtMonster.Send(MProtocolManager.SendByteBuffer, monster.key);          
            }
          }
        }
      }
    }
    else {
      // Without an end transform, the direction set by SetDirection is used as given;
      // SetLinePositions normalizes it for the drawn end point.
      RaycastHit2D hit = Physics2D.Raycast(startTransform.position, direction, 10, LayerMask.GetMask("Wall", "Obstacle"));
      if (hit) laserLength = hit.distance;
    }    
    SetLinePositions();
  }
  public override void UpdateMove() {
    if (!shooting) 
      return;
    // Only the start point is refreshed here; the end point stays where SetLinePositions placed it
    // when Shot ran.
    positions[0] = startTransform.position;
    lr.SetPositions(positions);
  }
  private void SetLinePositions() {
    positions[0] = startTransform.position;
    if (endTransform)
      positions[1] = startTransform.position + direction * laserLength;
    else 
      positions[1] = startTransform.position + direction.normalized * laserLength;
    lr.SetPositions(positions);
  }
  public void Reflect(bool isVeritcalReflection) {
  }
}
