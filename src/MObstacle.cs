/*
 * Makes obstacles stop bullets: any collider with either bullet tag that enters this trigger has
 * its MBullet's HandleTrigger called, so such colliders must carry an MBullet.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class MObstacle : MonoBehaviour
{
    [SerializeField]
    private bool canDestroyBullet;
    private const float castDistance = 0.5f;
    private LayerMask hitLayer;

    private void Start()
    {
        this.hitLayer = 1 << base.gameObject.layer;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(MTag.Bullet) || col.CompareTag(MTag.MonsterBullet))
        {
            MBullet _bullet = col.GetComponent<MBullet>();
            _bullet.HandleTrigger();
        }
    }
}
