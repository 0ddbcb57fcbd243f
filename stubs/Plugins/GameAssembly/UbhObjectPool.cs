// Stands in for UniBulletHell's UbhObjectPool: bullets made from a prefab are kept under the pool object and
// handed out again once released. It is in the game assembly because its bullets (UbhBullet) are.
using System.Collections.Generic;
using UnityEngine;

public sealed class UbhObjectPool : UbhSingletonMonoBehavior<UbhObjectPool> {
  private Dictionary<GameObject, List<UbhBullet>> m_pooledBullets = new Dictionary<GameObject, List<UbhBullet>>();

  /// <summary>
  /// A released bullet of the same prefab is reused; otherwise a new one is made. A prefab without a
  /// UbhBullet gets one.
  /// </summary>
  public UbhBullet GetBullet(GameObject goPrefab, Vector3 position, Quaternion rotation) {
    List<UbhBullet> bullets;
    if (!m_pooledBullets.TryGetValue(goPrefab, out bullets)) {
      bullets = new List<UbhBullet>();
      m_pooledBullets.Add(goPrefab, bullets);
    }
    bullets.RemoveAll(b => b == null);
    UbhBullet bullet = bullets.Find(b => !b.gameObject.activeSelf);
    if (bullet == null) {
      GameObject goBullet = Instantiate(goPrefab, position, rotation, transform);
      bullet = goBullet.GetComponent<UbhBullet>();
      if (bullet == null)
        bullet = goBullet.AddComponent<UbhBullet>();
      bullets.Add(bullet);
    }
    else {
      bullet.transform.position = position;
      bullet.transform.rotation = rotation;
      bullet.InitBullets();
    }
    bullet.gameObject.SetActive(true);
    return bullet;
  }

  public void ReleaseBullet(UbhBullet bullet) {
    // MBullet passes null when it found no UbhBullet.
    if (bullet == null)
      return;
    bullet.shooting = false;
    bullet.gameObject.SetActive(false);
  }

  public void DeactiveAllBullet() {
    foreach (List<UbhBullet> bullets in m_pooledBullets.Values)
      foreach (UbhBullet bullet in bullets)
        if (bullet != null && bullet.gameObject.activeSelf)
          ReleaseBullet(bullet);
  }
}
