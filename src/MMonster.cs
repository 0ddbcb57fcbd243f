/*
 * Drives one networked monster's behaviour in the game scene. Init reads the monster's config
 * entry by id to set up its shot emitters, its element icon and, for type 2 (boss), the boss HP
 * bar and invincibility events. It then moves the monster toward positions it is given and fires
 * its shots on request. Incoming player bullets trigger hit effects chosen by comparing elements,
 * and local bullets send hit messages. Buffs pause movement or play timed effects, and OnDying
 * runs the death effects and destroys the monster, or, for a boss, clears every other monster too.
 */
using DragonBones;
using PathologicalGames;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MMonster : MCharactar
{
    public int id;
    public Animator animator;
    /// <summary>
    /// Anchor points for the shot emitters; entry i is copied onto shots[i] after each move, and
    /// shots beyond this array's length are left where they are.
    /// </summary>
    public Transform[] bulletPosition;
    private TextMesh textAttr;
    private bool _isInvincible;
    public MBullet[] initialBullets = new MBullet[0];
    public WeaponElementType elementType = WeaponElementType.ELEMENT_NONE;
    /// <summary>
    /// Shot emitters indexed from zero, while callers pass 1-based bullet indices, so bullet index
    /// 1 is shots[0].
    /// </summary>
    private UbhBaseShot[] shots;
    /// <summary>
    /// While false, GoToPosition and GoToPositionAndShoot only update the position queue and do not
    /// tween; freeze and dizzy buffs clear it.
    /// </summary>
    private bool bSyncPosition;
    private LTDescr ltMove;
    private MonsterMove monsterMove;
    /// <summary>
    /// Queue of the last four target positions; the monster always tweens toward the oldest entry,
    /// so it trails the newest target by three updates.
    /// </summary>
    private Vector3[] positionCache = new Vector3[4];
    private float t = 0;
    /// <summary>
    /// True only while Init runs, so UpdateHp does not raise BossHPChanged before the boss HP bar
    /// has been initialised.
    /// </summary>
    private bool isInit = false;
    private BossHP bossHp;
    public bool bChangeDirection = true;

    protected override void Start()
    {
        base.Start();

        RegisterEvent(EventID.GM_SHOW_MONSTER_ATTR, OnGMMonsterAttr);
    }

    private void OnGMMonsterAttr(object[] args)
    {
        UpdateGMMonsterAttr();
    }

    private void UpdateGMMonsterAttr()
    {
    }

    /// <summary>
    /// Builds one shot per entry in the config's bullet_damage list, taking it from a child named
    /// "bullet1", "bullet2" and so on. A missing child leaves that slot null. Example: a list of
    /// three entries looks up bullet1 to bullet3 into shots[0] to shots[2].
    /// </summary>
    private void InitBullet()
    {
        if (id != 0)
        {
            List<int> bullets = MConfig.Config.new_monster[id].bullet_damage;
            shots = new UbhBaseShot[bullets.Count];
            for (int i = 1; i <= bullets.Count; i++)
            {
                Transform bulletTransform = transform.FindInChildren("bullet" + i);
                if (bulletTransform)
                {
                    UbhBaseShot shot = bulletTransform.GetComponent<UbhBaseShot>();
                    shot.isPlayerBullet = false;
                    shot.bulletId = i;
                    shot.monsterId = id;
                    shot.bulletIndex = i;
                    shot.isMonster = true;
                    shot.SetMonsterBulletPrefab();
                    shots[i - 1] = shot;
                }
            }
        }

        // Marks the prefab's preset bullets as this monster's, so the bullet trigger check skips
        // them.
        foreach (var b in initialBullets)
        {
            b.monsterId = id;
            b.bulletIndex = 1;
            b.isDestroying = false;
            b.isPenetrable = true;
            b.isMonster = true;
        }
    }

    /// <summary>
    /// Sets up shots for a monster driven without a config entry. The count of UbhBaseShot
    /// components in the children sizes the array. Each one must sit under a direct child named
    /// "bulletN", or an error is logged and the slot stays null.
    /// </summary>
    public void InitMonsterLocalAi()
    {
        // Falls back to the Animator on the child named "animation" when none is assigned.
        if (animator == null)
        {
            Transform animationTransform = transform.Find("animation");
            animator = animationTransform.GetComponent<Animator>();
        }

        int bullets = GetComponentsInChildren<UbhBaseShot>().Length;
        shots = new UbhBaseShot[bullets];
        for (int i = 1; i <= bullets; i++)
        {
            Transform bulletTransform = transform.Find("bullet" + i);
            if (bulletTransform)
            {
                UbhBaseShot shot = bulletTransform.GetComponent<UbhBaseShot>();
                shot.isPlayerBullet = false;
                shot.bulletId = i;
                shot.bulletIndex = i;
                shot.isMonster = true;
                shot.SetMonsterBulletPrefab();
                shots[i - 1] = shot;
            }
            else
            {
                Debug.LogError(string.Format("not found bullet gameobject bullet bid:{0},monster:{1},name:{2}", i, id, name));
            }
        }
    }

    public void Init()
    {
        isInit = true;

        // Shots must exist before the monster moves or shoots, since the move and shoot methods
        // index the shots array.
        InitBullet();
        UpdateGMMonsterAttr();
        bSyncPosition = true;
        // Fills all four queue slots with the spawn point, so the first three moves tween to where
        // the monster already stands.
        positionCache[0] = transform.position;
        positionCache[1] = transform.position;
        positionCache[2] = transform.position;
        positionCache[3] = transform.position;

        var cfgMonster = MConfig.Config.new_monster[this.id];
        elementType = (WeaponElementType)cfgMonster.element;
        // Type 2 gets the boss HP UI. Types 1 and other types get a small element icon beside
        // their own HP bar.
        if (cfgMonster.type == 2)
        {
            EventManager.CallEvent(EventID.ShowBossHP);

            // The HP bar component is looked up once and reused if Init runs again.
            bossHp = bossHp ?? UIMixedManager.GetUI<MainWindow>().BossHPOject.GetComponent<BossHP>();
            RegisterEvent(EventID.Invincible, OnInvincible);
            RegisterEvent(EventID.BossHPChanged, bossHp.UpdateHP);
            // Passes two callbacks to the HP bar. The first freezes the encounter: the boss
            // becomes invincible, player detection is paused, player movement is disabled, the
            // fight stops and the camera focuses on the boss. The second undoes each of these and
            // starts the fight.
            bossHp.Init(hp, maxHp, () =>
            {
                isInvincible = true;
                MPlayerManager.instance.localPlayer.monsterDetection.pause = true;
                MPlayerManager.instance.localPlayer.DisableMoving();
                EventManager.CallEvent(EventID.BossFightStop);
                MCamera.instance.Focus(transform.position);
            }, () =>
            {
                isInvincible = false;
                MPlayerManager.instance.localPlayer.monsterDetection.pause = false;
                MPlayerManager.instance.localPlayer.EnableMoving();
                MCamera.instance.CancelFocus();

                EventManager.CallEvent(EventID.BossFightStart);
                EventManager.CallEvent(EventID.BossButtonOpen);
            });
            bossHp.elementTransform.gameObject.SetActive(true);
            // Takes the second Image found under the element transform and sets its sprite to the
            // icon for this monster's element, picked by the enum's integer value.
            Image image = bossHp.elementTransform.GetComponentsInChildren<Image>()[1];
            int index = (int)elementType;
            image.sprite = ResourceManager.LoadPngFromBundle("icon_skill_weapon_element", index) as Sprite;
        }
        else if (cfgMonster.type == 1)
        {
            AddMonsterElement(new Vector3(-0.13f, 0, 0));
        }
        else
        {
            AddMonsterElement(new Vector3(-0.13f, 0, 0));
        }

        // Runs while isInit is still true, so the boss HP event is suppressed here; the HP bar
        // already received hp and maxHp in its own Init.
        UpdateHp(hp);
        isInit = false;
    }

    /// <summary>
    /// Pushes p into the queue and tweens over 0.21 s to the oldest queued position. Example: after
    /// Init at S, calls with p1, p2 and p3 each tween to S, and a fourth call with p4 tweens to p1.
    /// </summary>
    public void GoToPosition(Vector3 p)
    {
        PrepareToGoToPosition(p);

        if (bSyncPosition)
        {
            // The tween is kept so OnDying can cancel it.
            ltMove = LeanTween.move(gameObject, positionCache[0], 0.21f);

            int bulletPositionLength = this.bulletPosition.Length;
            if (bulletPositionLength > 0 && bulletPosition != null)
            {
                for (int i = 0; i < shots.Length; i++)
                {
                    if (i <= bulletPositionLength - 1)
                    {
                        if (bulletPosition[i] != null)
                        {
                            // Emitter positions are set right after the tween starts, from anchors
                            // that have not moved yet.
                            shots[i].transform.position = this.bulletPosition[i].position;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same queueing as GoToPosition, but the emitters are placed and the bullet fired only when
    /// the tween completes, from the position reached, toward tp.
    /// </summary>
    public void GoToPositionAndShoot(Vector3 p, Vector3 tp, ushort bulletIndex)
    {
        PrepareToGoToPosition(p);

        if (bSyncPosition)
        {
            ltMove = LeanTween.move(gameObject, positionCache[0], 0.21f).setOnComplete(() =>
            {
                int bulletPositionLength = this.bulletPosition.Length;
                if (bulletPositionLength > 0 && bulletPosition != null)
                {
                    for (int i = 0; i < shots.Length; i++)
                    {
                        if (i <= bulletPositionLength - 1)
                        {
                            if (bulletPosition[i] != null)
                            {
                                shots[i].transform.position = this.bulletPosition[i].position;
                            }
                        }
                    }
                }

                Shoot(transform.position, tp, bulletIndex);
            });
        }
    }

    /// <summary>
    /// Shifts the queue down one slot and appends p, then faces the sprite toward the slot the
    /// monster is about to tween to.
    /// </summary>
    private void PrepareToGoToPosition(Vector3 p)
    {
        positionCache[0] = positionCache[1];
        positionCache[1] = positionCache[2];
        positionCache[2] = positionCache[3];
        positionCache[3] = p;

        if (bChangeDirection && animator)
        {
            //判定方向
            float dis = positionCache[0].x - transform.position.x;
            // A positive x difference keeps the identity rotation, and a negative one mirrors the
            // sprite by 180 degrees around Y. Zero leaves the facing unchanged.
            if (dis > 0)
            {
                animator.transform.rotation = Quaternion.Euler(Vector3.zero);
            }
            else if (dis < 0)
            {
                animator.transform.rotation = Quaternion.Euler(Vector3.up * 180);
            }
        }
    }

    /// <summary>
    /// bulletIndex is 1-based. An index above shots.Length only logs a warning, and a disabled
    /// emitter is skipped without any message.
    /// </summary>
    public void Shoot(Vector3 position, Vector3 targetPosition, ushort bulletIndex)
    {
        if (bulletIndex <= shots.Length)
        {
            UbhBaseShot shot = shots[bulletIndex - 1];
            if (shot.isActiveAndEnabled)
            {
                shot.m_targetPosition = targetPosition;
                shot.Shot();
            }
        }
        else
        {
            Debug.LogWarning(string.Format("not found bullet, bullet index:{0},monster:{1}", bulletIndex, id));
        }
    }

    /// <summary>
    /// Like Shoot, but also gives the emitter a Transform to home on, with its current position as
    /// the initial target.
    /// </summary>
    public void ShootHoming(Transform target, ushort bulletIndex)
    {
        if (bulletIndex <= shots.Length)
        {
            UbhBaseShot shot = shots[bulletIndex - 1];
            if (shot.isActiveAndEnabled)
            {
                shot.m_homingTarget = target;
                shot.m_targetPosition = target.position;
                shot.Shot();
            }
        }
        else
        {
            Debug.LogWarning(string.Format("not found bullet, bullet index:{0},monster:{1}", bulletIndex, id));
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects tagged as bullets are handled. The checks that follow skip dying monsters,
        // bullets already being destroyed and bullets fired by monsters.
        if (other.transform.CompareTag(MTag.Bullet))
        {
            if (isDying)
            {
                return;
            }
            MBullet bullet = other.GetComponent<MBullet>();
            if (bullet.isDestroying)
            {
                return;
            }
            if (bullet.isMonster)
            {
                return;
            }

            //无敌的特殊处理
            if (isInvincible)
            {
                bullet.HandleTrigger();
                return;
            }

            BeHit(transform.position, bullet.elementType);
            // Only bullets owned by the local client send hit messages, which keeps a hit seen on
            // several clients from being reported more than once. A skill bullet sends its skill
            // bullet id. A normal bullet sends a hurt message and recovers skill power.
            if (bullet.isLocal)
            {
                if (bullet.isSkillBullet)
                {
                    MPtSkillBullet.Send(MProtocolManager.SendByteBuffer, key, bullet.skillBulletId);
                }
                else
                {
                    MPtHurtMonster.Send(MProtocolManager.SendByteBuffer, key);
                    //普通攻击命中目标时，蓝块增长
                    DataMgr.playerData.RecoverSkillPower(SkillPowerRecoverType.HIT);
                }
            }
            bullet.HandleTrigger();
        }
    }

    private static readonly string stringHit = "hit";

    /// <summary>
    /// Plays the hit animation and spawns a pooled hit effect chosen by the bullet's element
    /// against this monster's element. Fire on wood, water on fire and wood on water spawn that
    /// element's effect. Fire on water, water on wood and wood on fire spawn the weak effect. Any
    /// other pairing, including no element, spawns the common one.
    /// </summary>
    public void BeHit(Vector3 position, WeaponElementType type = WeaponElementType.ELEMENT_NONE)
    {
        // The hit trigger is only set when the Animator has a controller.
        if (animator.runtimeAnimatorController != null)
        {
            animator.SetTrigger(stringHit);
        }
        ParticleSystem ps = null;
        switch (type)
        {
            case WeaponElementType.ELEMENT_NONE:
                ps = PoolManager.Pools[stringHit].Spawn(
                        PrefabManager.instance.prefabHitCommon, position, Quaternion.identity);
                break;
            case WeaponElementType.ELEMENT_FIRE:
                if (elementType == WeaponElementType.ELEMENT_WOOD)
                {
                    ps = PoolManager.Pools[stringHit].Spawn(
                        PrefabManager.instance.prefabHitFire, position, Quaternion.identity);
                }
                else if (elementType == WeaponElementType.ELEMENT_WATER)
                {
                    ps = PoolManager.Pools[stringHit].Spawn(
                        PrefabManager.instance.prefabHitWeak, position, Quaternion.identity);
                }
                else
                {
                    ps = PoolManager.Pools[stringHit].Spawn(
                        PrefabManager.instance.prefabHitCommon, position, Quaternion.identity);
                }
                break;
            case WeaponElementType.ELEMENT_WATER:
                if (elementType == WeaponElementType.ELEMENT_FIRE)
                {
                    ps = PoolManager.Pools[stringHit].Spawn(
                        PrefabManager.instance.prefabHitWater, position, Quaternion.identity);
                }
                else if (elementType == WeaponElementType.ELEMENT_WOOD)
                {
                    ps = PoolManager.Pools[stringHit].Spawn(
                        PrefabManager.instance.prefabHitWeak, position, Quaternion.identity);
                }
                else
                {
                    ps = PoolManager.Pools[stringHit].Spawn(
                        PrefabManager.instance.prefabHitCommon, position, Quaternion.identity);
                }
                break;
            case WeaponElementType.ELEMENT_WOOD:
                if (elementType == WeaponElementType.ELEMENT_WATER)
                {
                    ps = PoolManager.Pools[stringHit].Spawn(
                        PrefabManager.instance.prefabHitWood, position, Quaternion.identity);
                }
                else if (elementType == WeaponElementType.ELEMENT_FIRE)
                {
                    ps = PoolManager.Pools[stringHit].Spawn(
                        PrefabManager.instance.prefabHitWeak, position, Quaternion.identity);
                }
                else
                {
                    ps = PoolManager.Pools[stringHit].Spawn(
                        PrefabManager.instance.prefabHitCommon, position, Quaternion.identity);
                }
                break;
            default:
                break;
        }
        ps.Play();
    }

    /// <summary>
    /// Buffs active right now; a repeated AddBuff of the same type is ignored, so it neither stacks
    /// nor extends the timer.
    /// </summary>
    private HashSet<BuffType> buffs = new HashSet<BuffType>();

    /// <summary>
    /// time is in milliseconds. Example: 1500 removes the buff after 1.5 s.
    /// </summary>
    public void AddBuff(BuffType type, float time)
    {
        if (buffs.Contains(type))
        {
            return;
        }
        buffs.Add(type);

        Transform ps = null;
        switch (type)
        {
            case BuffType.BUFF_FREEZE:
                // The effect is parented to the animator so it follows the monster, and it is
                // recorded in spawnedPoolObject under the pool name "buff".
                ps = PoolManager.Pools["buff"].Spawn(PrefabManager.instance.buffFreeze, animator.transform.position, Quaternion.identity, animator.transform);
                spawnedPoolObject.Add(ps, "buff");
                // Freeze and dizzy stop position sync and collapse the queue to the current spot,
                // so that when sync resumes the monster does not tween through targets queued
                // while it was held.
                positionCache[0] = transform.position;
                positionCache[1] = transform.position;
                positionCache[2] = transform.position;
                positionCache[3] = transform.position;
                bSyncPosition = false;
                break;
            case BuffType.BUFF_DIZZY:
                ps = PoolManager.Pools["buff"].Spawn(PrefabManager.instance.buffDizzy, animator.transform.position, Quaternion.identity, animator.transform);
                spawnedPoolObject.Add(ps, "buff");
                positionCache[0] = transform.position;
                positionCache[1] = transform.position;
                positionCache[2] = transform.position;
                positionCache[3] = transform.position;
                bSyncPosition = false;
                break;
            case BuffType.BUFF_PALSY:
                ps = PoolManager.Pools["buff"].Spawn(PrefabManager.instance.buffPalsy, animator.transform.position, Quaternion.identity, animator.transform);
                spawnedPoolObject.Add(ps, "buff");
                break;
            case BuffType.BUFF_FIRE:
                ps = PoolManager.Pools["buff"].Spawn(PrefabManager.instance.buffFire, animator.transform.position, Quaternion.identity, animator.transform);
                spawnedPoolObject.Add(ps, "buff");
                break;
            case BuffType.BUFF_MONSTER_SLOW:
                ps = PoolManager.Pools["buff"].Spawn(PrefabManager.instance.buffSlow, animator.transform.position, Quaternion.identity, animator.transform);
                spawnedPoolObject.Add(ps, "buff");
                break;
            default:
                break;
        }

        Delay(time / 1000f, () =>
        {
            // On expiry, unless the monster is dying, the buff is cleared, sync is turned back on
            // for every buff type, and the effect goes back to the "buff" pool.
            if (ps && !isDying)
            {
                buffs.Remove(type);

                bSyncPosition = true;
                PoolManager.Pools[StringBuff].Despawn(ps, PoolManager.Pools[StringBuff].transform);
                spawnedPoolObject.Remove(ps);
            }
        });
    }

    private static readonly string StringBuff = "buff";
    private static readonly string stringAnimation = "animation";

    public bool isInvincible
    {
        get
        {
            return _isInvincible;
        }
        set
        {
            _isInvincible = value;
        }
    }

    /// <summary>
    /// Reports the kill to TaskManager with the monster's id. The rest only runs when a monsterDead
    /// prefab is set. Any exception is caught and dropped, so death handling stops at the step that
    /// threw.
    /// </summary>
    protected override void OnDying()
    {
        try
        {
            TaskManager.instance.HandleMonster(this.id);
            if (PrefabManager.instance.monsterDead != null)
            {
                var curType = MConfig.Config.new_monster[this.id].type;
                if (ltMove != null)
                {
                    // Stops any running move tween so it cannot keep moving the dying object.
                    LeanTween.cancel(ltMove.id);
                }

                // Boss death stops the dungeon timer, clears every pooled bullet, disables this
                // boss's emitters and plays the boss death effect with the camera focused on it.
                if (curType == 2)
                {
                    if (DungeonTimer.instance != null)
                    {
                        DungeonTimer.instance.StopTimer();
                    }

                    UbhObjectPool.instance.DeactiveAllBullet();
                    for (int i = 0; i < shots.Length; ++i)
                    {
                        if (shots[i] != null)
                        {
                            shots[i].gameObject.SetActive(false);
                        }
                    }

                    Transform t = PoolManager.Pools[stringAnimation].Spawn(PrefabManager.instance.bossDead, animator.transform.position,
                        Quaternion.identity, animator.transform);
                    spawnedPoolObject.Add(t, StringBuff);
                    MCamera.instance.Focus(transform.position);

                    // After 2 s the camera is released, bullets are cleared again, the boss is
                    // destroyed and the boss door opens.
                    Delay(2f, () =>
                    {
                        MCamera.instance.CancelFocus();
                        UbhObjectPool.instance.DeactiveAllBullet();

                        Destroy(gameObject);
                        EventManager.CallEvent(EventID.BossDoorOpen, true);
                    });
                    // In Rank and RankMul dungeons, the boss kill also ends the dungeon and
                    // settles scores.
                    if (DataMgr.dungeonData.dungeonType == DungeonType.Rank || DataMgr.dungeonData.dungeonType == DungeonType.RankMul)
                    {
                        EventManager.CallEvent(EventID.DungeonEnd);
                        EventManager.CallEvent(EventID.RankDungeonSettleScores);
                    }

                    // All other objects tagged Monster get a death effect and are destroyed at
                    // once, so the boss's death clears the whole room.
                    MMonsterManager.instance.StopMonsters();
                    var others = GameObject.FindGameObjectsWithTag(MTag.Monster);
                    for (int i = 0; i < others.Length; i++)
                    {
                        if (others[i] != null && !others[i].Equals(gameObject))
                        {
                            PoolManager.Pools[stringAnimation].Spawn(PrefabManager.instance.monsterDead, others[i].transform.position, Quaternion.identity);
                            Destroy(others[i]);
                        }
                    }
                }
                else
                {
                    // An ordinary monster hides its children right away but is only destroyed
                    // after 2 s.
                    Transform t = PoolManager.Pools[stringAnimation].Spawn(PrefabManager.instance.monsterDead, animator.transform.position, Quaternion.identity);

                    HideAll();
                    Delay(2f, () =>
                    {
                        Destroy(gameObject);
                    });
                }
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// For a boss, every HP change outside Init is broadcast as BossHPChanged with hp and maxHp;
    /// Init subscribes the HP bar to that event.
    /// </summary>
    public override void UpdateHp(int newHp)
    {
        base.UpdateHp(newHp);

        var cfg = MConfig.Config.new_monster[this.id];
        var curType = cfg.type;
        if (curType == 2)
        {
            if (isInit) return;

            EventManager.CallEvent(EventID.BossHPChanged, hp, maxHp);
        }
    }

    private void OnInvincible(params object[] args)
    {
        // The event's first argument must be a bool.
        bool value = (bool)args[0];
        isInvincible = value;
    }

    /// <summary>
    /// Creates a sprite for the monster's element icon as a sibling of the HP bar, at the given
    /// local offset and unit scale.
    /// </summary>
    private void AddMonsterElement(Vector3 position)
    {
        GameObject go = new GameObject("imageElemen");
        go.transform.SetParent(hpBar.transform.parent.transform);
        go.transform.localPosition = position;
        go.transform.localScale = Vector3.one;
        SpriteRenderer sp = go.AddComponent<SpriteRenderer>();
        int index = (int)elementType;
        sp.sprite = ResourceManager.LoadPngFromBundle("icon_skill_weapon_element", index) as Sprite;
    }


    /// <summary>
    /// Deactivates only the direct children; the root object stays active.
    /// </summary>
    private void HideAll()
    {
        int childNum = transform.childCount;
        for (int i = 0; i < childNum; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
