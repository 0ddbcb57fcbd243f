/*
 * Adds hit handling and release rules to a bullet of the Ubh shot system. Start finds the
 * UbhBullet on this object or a parent and registers with it. For exploding bullets, Start also
 * copies the owner, index, element and layer fields onto a child shot so that shot's bullets carry
 * them. HandleTrigger picks the outcome of a hit: penetrable bullets ignore it, reflective ones
 * bounce, exploding ones fire the child shot and are then released, and the rest are released.
 * DestroySelf picks how a bullet leaves play, and InitBullet clears isDestroying for reuse.
 */
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MBullet : MonoBehaviour
{
    public int monsterId; // 所属怪物的id
    public int bulletIndex; //所属怪物子弹的索引
    [HideInInspector]
    public int bulletId; // 子弹的id
    public bool isLocal; // 是否属于自己
    public bool isMonster; // 子弹是否源自怪物
    public bool isSkillBullet; //是否是技能子弹
    public bool isDestroying;
    public bool isPenetrable; //可穿透性
    public int skillBulletId; //技能子弹id
    public bool canReflect; //是否可以反射
    public bool isTentacle;
    public bool canExplode; //是否可以爆炸
    public bool isMultiple; //非追踪性子弹
    public WeaponElementType elementType; //元素类型

    UbhBullet ubhBullet;
    UbhBaseShot shot;
    const float castDistance = 0.5f;
    [SerializeField]
    LayerMask hitLayer;
    [HideInInspector]
    public int reflectTimes;

    /// <summary>
    /// Cached once and reused for every DelayRelease run.
    /// </summary>
    WaitForEndOfFrame wait = new WaitForEndOfFrame();

    void Start()
    {
        ubhBullet = GetComponent<UbhBullet>();
        if (!ubhBullet)
        {
            ubhBullet = GetComponentInParent<UbhBullet>();
        }
        if (!ubhBullet)
        {
            Debug.LogWarning("not found ubhbullet");
        }
        else
        {
            ubhBullet.AddBullet(this);
        }
        if (canExplode)
        {
            // The child shot is looked up only if canExplode is already set when Start runs;
            // otherwise Explode does nothing.
            shot = GetComponentInChildren<UbhBaseShot>();
            if (shot)
            {
                shot.bulletId = bulletId;
                shot.isLocal = isLocal;
                shot.isMonster = isMonster;
                shot.isSkillBullet = isSkillBullet;
                shot.monsterId = monsterId;
                shot.bulletIndex = bulletIndex;
                shot.skillBulletId = skillBulletId;
                shot.elementType = elementType;
                // The child shot takes this bullet's layer, so its bullets collide with the same
                // layers.
                shot.gameObject.layer = gameObject.layer;
            }
        }
    }

    public void InitBullet()
    {
        isDestroying = false;
    }

    public void DestroySelf()
    {
        isDestroying = true;
        // Tentacle and multiple bullets are only deactivated and are not handed back to the object
        // pool.
        if (isTentacle || isMultiple)
        {
            gameObject.SetActive(false);
        }
        else if (canExplode)
        {
            // The pool release waits for the end of the frame, after Explode has already fired the
            // child shot in HandleTrigger.
            StartCoroutine(DelayRelease());
        }
        else
        {
            UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(ubhBullet);
        }
    }

    public void Reflect(bool isVerticalReflection)
    {
        if (reflectTimes >= 2)
        {
            DestroySelf();
        }
        reflectTimes++;
        if (ubhBullet)
        {
            ubhBullet.Reflect(isVerticalReflection);
        }
    }

    public void Explode()
    {
        if (shot)
        {
            shot.Shot();
        }
    }

    public void HandleTrigger()
    {
        if (!isPenetrable)
        {
            if (canReflect)
            {
                // Two short rays of castDistance (0.5) test for a wall to the left and then to the
                // right. A hit on either side reflects with true, and no side hit reflects with
                // false.
                RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.left, castDistance, hitLayer);
                if (hit)
                {
                    Reflect(true);
                }
                else
                {
                    hit = Physics2D.Raycast(transform.position, Vector2.right, castDistance, hitLayer);
                    if (hit)
                    {
                        Reflect(true);
                    }
                    else
                    {
                        Reflect(false);
                    }
                }
            }
            else if (canExplode)
            {
                Explode();
                DestroySelf();
            }
            else
            {
                DestroySelf();
            }
        }
    }

    /// <summary>
    /// AutoRelease only triggers the explosion and does not release the bullet itself.
    /// </summary>
    public void AutoRelease()
    {
        if (canExplode)
        {
            Explode();
        }
    }

    IEnumerator DelayRelease()
    {
        yield return wait;
        UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(ubhBullet);
    }
}
