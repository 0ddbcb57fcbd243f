// Stands in for UniBulletHell's UbhBullet as this game changed it: it keeps the MBullets on it (AddBullet)
// to reset them when the pool hands it out again and to tell them when they are auto-released. It is in the
// game assembly because it uses MBullet.
using System.Collections.Generic;
using UnityEngine;

public class UbhBullet : MonoBehaviour {
  public bool shooting;
  private float m_speed;
  private float m_angle;
  private List<MBullet> m_bullets = new List<MBullet>();

  public void AddBullet(MBullet b) {
    if (!m_bullets.Contains(b))
      m_bullets.Add(b);
  }

  public void Shot(float speed, float angle) {
    m_speed  = speed;
    m_angle  = angle;
    shooting = true;
  }

  /// <summary>
  /// A vertical wall mirrors the x direction, anything else the y direction.
  /// </summary>
  public void Reflect(bool isVerticalReflection) {
    m_angle = isVerticalReflection ? 180f - m_angle : -m_angle;
  }

  public void InitBullets() {
    foreach (MBullet b in m_bullets)
      if (b) b.InitBullet();
  }

  public void AutoRelease() {
    foreach (MBullet b in m_bullets)
      if (b) b.AutoRelease();
  }

  /// <summary>
  /// Moves along the angle at the speed, every frame until released.
  /// </summary>
  public virtual void UpdateMove() {
    if (!shooting)
      return;
    double rad = m_angle * System.Math.PI / 180.0;
    Vector3 direction = new Vector3((float)System.Math.Cos(rad), (float)System.Math.Sin(rad), 0f);
    transform.position += direction * (m_speed * UbhSingletonMonoBehavior<UbhTimer>.instance.deltaTime);
  }

  private void Update() {
    UpdateMove();
    UbhRotationBullet rotation = GetComponent<UbhRotationBullet>();
    if (rotation)
      rotation.UpdateRotate();
  }
}
