/*
 * Rotates the child named Root about Z by m_rotationSpeed times UbhTimer's deltaTime on each
 * UpdateRotate call. Awake must find that child first.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UbhRotationBullet : MonoBehaviour {
  private Transform m_rootTransform;
  private const string stringRoot = "Root";
  public float m_rotationSpeed    = 90;
  void Awake() {
    m_rootTransform = transform.Find(stringRoot);
  }
  public void UpdateRotate() {
    m_rootTransform.AddEulerAnglesZ(m_rotationSpeed * UbhSingletonMonoBehavior<UbhTimer>.instance.deltaTime);
  }
}
