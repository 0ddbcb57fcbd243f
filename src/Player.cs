/*
 * Drives one player character, local or remote, chosen per instance by isLocal. The local player
 * registers event and network handlers in Start, fires its weapon on a timer from Update at the
 * nearest monster, moves by joystick with raycast wall checks, and streams its position every 0.1
 * seconds while outside the main dungeon. A remote player instead eases each frame toward the
 * target that GoToPosition sets. Both keep server buffs in dicBuff, and each change runs
 * UpdateBuff to recompute canMove, canShoot and canSkill, icons and effects. InitCostume must run
 * before SetWeapon, because it supplies weaponTransform and animationController, which SetWeapon
 * and movement need.
 */
using System.Collections;
using System.Collections.Generic;
using FlatBuffers;
using PathologicalGames;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MCharactar
{
	/// <summary>
	/// Pairs a server buff record with its lifetime. endTime is a length of time, not a clock time:
	/// BuffCoroutine waits for it. A config time of 5000 gives 5 seconds.
	/// </summary>
	private class BuffInfo
	{
		public MPsBuffInfo info;

		public float endTime;

		public BuffInfo(MPsBuffInfo buff)
		{
			info = buff;
			endTime = MConfig.Config.buff[info.buffId].time / 1000f;
		}
	}

	/// <summary>
	/// Raised at the end of OnEnterDungeon with the id of the dungeon just entered.
	/// </summary>
	public delegate void OnPlayerEnterDungeonDelegate(int dungeonId);

	public short roleId = (short)1;

	public string playerName;

	public int dungeonId;

	public ushort dungeonType;

	public ushort dungeonLevel;

	/// <summary>
	/// Pool names for PoolManager.Pools. AddBuff spawns buff effects from "buff", and
	/// GenerateRunSmoke spawns smoke puffs from "runSmoke".
	/// </summary>
	private static readonly string stringBuff = "buff";

	private static readonly string stringRunsmoke = "runSmoke";

	/// <summary>
	/// OnSummon clears this during its 3.2 second delay, so bullet hits in that window skip the hit
	/// animation and the extra camera shake. The delayed callback sets it back.
	/// </summary>
	private bool canShakeCamera = true;

	/// <summary>
	/// OnExpChange adds each level gain here. expBeforeBattle only starts adding experience once
	/// this total is above zero.
	/// </summary>
	public int lvChange;

	public int expBeforeBattle;

	/// <summary>
	/// Icon objects reused by slot index. The list only grows, and unused slots are hidden.
	/// </summary>
	private List<GameObject> listBuffIcon = new List<GameObject>();

	/// <summary>
	/// Active buffs keyed by server buffIndex. A later AddBuff with the same index replaces the
	/// entry.
	/// </summary>
	private Dictionary<int, BuffInfo> dicBuff = new Dictionary<int, BuffInfo>();

	/// <summary>
	/// Buff indexes that GetBuffAddition has already applied. DelBuff and ClearBuff remove indexes
	/// from it, so a buff added again counts again.
	/// </summary>
	private HashSet<int> localBuffEffectIndexSet = new HashSet<int>();

	public MPlayerDetectionArea shootDetection;

	public MMonsterAiDetection monsterDetection;

	public MPlayerAnimationController animationController;

	public Animator hitAnimator;

	public Animator hpLowAnimator;

	public Transform playerDead;

	public TextMesh nameMesh;

	public Dictionary<int, DropItem> dicDrop;

	public PlayerMinimap minimap;

	private GameObject buffFrogRef;

	public Animator animBuff;

	private CircleCollider2D col;

	/// <summary>
	/// Length of the post-hit invincibility window. Init reads it from config constant 34.
	/// </summary>
	private float beHitInvincibleSeconds;

	private bool isInvincible;

	public Transform transformCostume;

	public GameObject costumePrefab;

	private CostumeController costumeController;

	private Coroutine syncCo;

	/// <summary>
	/// Remote interpolation endpoints. GoToPosition shifts the old target into lastPosition, and
	/// Update eases the transform toward nextPosition.
	/// </summary>
	private Vector3 lastPosition = Vector3.zero;

	private const float syncPositionInterval = 0.1f;

	/// <summary>
	/// One instance is yielded on every pass of syncPosition, so it matches the 0.1 second interval
	/// above.
	/// </summary>
	private WaitForSeconds syncPositionDelay = new WaitForSeconds(0.1f);

	/// <summary>
	/// Created only for the local player in Start. syncPosition and MoveEnd serialize position
	/// messages with it.
	/// </summary>
	private FlatBufferBuilder syncPositionBuilder;

	/// <summary>
	/// Multiplier applied in Translate. It is rebuilt from DataMgr.playerData.speed and the speed
	/// buff in OnAttrUpdate and UpdateLocalBuffEffect.
	/// </summary>
	private float speed = 2f;

	/// <summary>
	/// Velocity state passed by ref to Vector3.SmoothDamp in Update. It is zeroed whenever the
	/// target is reset, so old momentum does not carry over.
	/// </summary>
	private Vector3 v;

	private Vector3 nextPosition = Vector2.zero;

	/// <summary>
	/// When false, a remote player stops easing toward nextPosition in Update, and GoToPosition
	/// ignores new targets.
	/// </summary>
	private bool bUpdateSyncPosition = true;

	public LayerMask obstacalLayer;

	/// <summary>
	/// Last joystick direction. Update and ShootBulletToTargetPosition use it to aim when no
	/// monster is targeted. CanMove zeroes it while the player is stunned.
	/// </summary>
	public Vector3 moveDirection = Vector3.right;

	private RaycastHit2D hit;

	private const float distance = 0.24f;

	private const float horizatonalDistance = 0.45f;

	private readonly Vector3 vectorUp = new Vector3(0f, 1f, 0f);

	private readonly Vector3 vectorDown = new Vector3(0f, -1f, 0f);

	private readonly Vector3 vectorRight = new Vector3(1f, 0f, 0f);

	private readonly Vector3 vectorLeft = new Vector3(-1f, 0f, 0f);

	private readonly Vector3 vectorForward = new Vector3(0f, 0f, 1f);

	private readonly Vector3 vectorBackward = new Vector3(0f, 0f, -1f);

	/// <summary>
	/// Stored as Vector3 but built from Vector2, so z is 0. ChangeDirection passes them to
	/// Vector2.SignedAngle.
	/// </summary>
	private readonly Vector3 vector2Right = new Vector2(1f, 0f);

	private readonly Vector3 vector2Left = new Vector2(-1f, 0f);

	private readonly Quaternion identity = Quaternion.identity;

	public Transform runSmokePrefab;

	private WaitForSeconds runSmokeDelay = new WaitForSeconds(0.2f);

	private Coroutine smokeCo;

	private UbhBaseShot shot;

	private UbhBaseShot skillShot;

	/// <summary>
	/// lastShootTime is the Time.time of the last shot or arming. shootTime is the time that has
	/// built up toward the next shot in Update.
	/// </summary>
	private float lastShootTime;

	private bool bShoot;

	private float shootTime;

	public GameObject bulletPrefab;

	public Transform transformBullet;

	public Transform weaponTransform;

	public bool isDefaultWeapon;

	public bool isAttackBtnDown;

	public float skillPowerMax;

	public GameObject skillPowerBar;

	public Color skillPowerUpColor;

	public Color skillPowerDownColor;

	public MSkillBase[] skillBase;

	public SKILL_BUTTON_TYPE[] buttonType;

	public Transform skillCircleBase;

	public Transform skillLine;

	public Transform skillCircle;

	public int defaultWeaponID = 11000;

	/// <summary>
	/// Seconds between shots. UpdateShootInterval sets it to the inverse of the attacks-per-second
	/// value.
	/// </summary>
	private float shootInterval = 0.3f;

	public bool enableWeapon = true;

	/// <summary>
	/// Monster position locked when a skill joystick is pressed. While it is set, release aims at
	/// it instead of the thumb. Stick movement, reset and release clear it.
	/// </summary>
	private Vector2? closestMonsterPos;

	/// <summary>
	/// Farthest distance from the player that a position-targeted skill indicator or cast can
	/// reach.
	/// </summary>
	[Range(1f, 10f)]
	public float circleRadius = 2f;

	public event OnPlayerEnterDungeonDelegate onPlayerEnterDungeon;

	public bool canMove { get; private set; }

	public bool canShoot { get; private set; }

	public bool canSkill { get; private set; }

	/// <summary>
	/// Four skill slots: 0 to 2 come from exclusive equipment and 3 holds the general skill set by
	/// SetSkills.
	/// </summary>
	private void Awake()
	{
		skillBase = new MSkillBase[4];
		buttonType = new SKILL_BUTTON_TYPE[4];
	}

	/// <summary>
	/// Only the local player builds dicDrop and the sync builder, finds the detection components,
	/// and subscribes to game events and server messages. A remote instance leaves these null.
	/// Every instance listens for scene changes, and OnDestroyCallback removes that listener.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		col = GetComponent<CircleCollider2D>();
		if (isLocal)
		{
			dicDrop = new Dictionary<int, DropItem>();
			syncPositionBuilder = new FlatBufferBuilder(16);
			shootDetection = GetComponentInChildren<MPlayerDetectionArea>();
			monsterDetection = GetComponentInChildren<MMonsterAiDetection>();
			RegisterEvent(EventID.ExpChange, OnExpChange);
			RegisterEvent(EventID.AttrUpdate, OnAttrUpdate);
			RegisterEvent(EventID.BagWeaponUpdate, OnUpdateWeapon);
			RegisterEvent(EventID.EnterDungeon, OnEnterDungeon);
			RegisterEvent(EventID.LeaveDungeon, Resurrection);
			RegisterEvent(EventID.UpdateSkills, UpdateSkills);
			RegisterMsg(ProtoID.MSG_INIT_PLAYER, OnPlayerInit);
			RegisterMsg(ProtoID.MSG_TRANSPORT, OnTransport);
			RegisterMsg(ProtoID.MSG_HP_CHANGE, OnHpChange);
			RegisterMsg(ProtoID.MSG_SUMMON_TO_DUNGEON, OnSummon);
			RegisterEvent(EventID.SkillPowerUpdate, SkillPowerUpdate);
		}
		SceneManager.activeSceneChanged += OnSceneChanged;
	}

	protected override void OnDestroyCallback()
	{
		SceneManager.activeSceneChanged -= OnSceneChanged;
	}

	/// <summary>
	/// Local branch: CheckShootState may arm bShoot while the attack button is held. Time then
	/// builds up in shootTime until it reaches shootInterval. With 0.3 seconds and 0.016 second
	/// frames, a shot fires about every 19 frames. BeginShoot presets shootTime to the full
	/// interval, so the first shot fires on the next frame. Skill power recovery is ticked every
	/// frame whether or not the player shoots.
	/// </summary>
	private void Update()
	{
		if (isLocal)
		{
			CheckShootState();
			if (bShoot && enableWeapon)
			{
				shootTime += Time.deltaTime;
				if (shootTime >= shootInterval)
				{
					shootTime = 0f;
					lastShootTime = Time.time;
					Transform closestMonster = shootDetection.GetClosestMonster();
					if ((bool)closestMonster)
					{
						// Aims at the nearest monster in the detection area. With no monster, the
						// shot targets a point one moveDirection ahead of the muzzle.
						Vector3 direction = (closestMonster.position - transformBullet.position).normalized;
						ShootBulletToTargetPosition(closestMonster, direction);
					}
					else if (transformBullet != null)
					{
						ShootBulletToTargetPosition(null, transformBullet.position + moveDirection);
					}
				}
			}
			DataMgr.playerData.RecoverSkillPower(SkillPowerRecoverType.TIME);
		}
		else if (bUpdateSyncPosition)
		{
			// Remote branch: eases over about 0.1 seconds toward the last synced target. A squared
			// speed of 0.05 or less, about 0.22 units per second, counts as standing still and
			// plays Idle.
			base.transform.position = Vector3.SmoothDamp(base.transform.position, nextPosition, ref v, 0.1f);
			if (v == Vector3.zero || v.sqrMagnitude <= 0.05f)
			{
				animationController.Idle();
				return;
			}
			ChangeDirection(v);
			animationController.Run();
		}
	}

	/// <summary>
	/// Sets up a remote player. Init runs first because it builds the costume that gives SetWeapon
	/// its weaponTransform. Fresh skill arrays are allocated, then slots 0 to 2 are filled by
	/// star-based lookup with no item key.
	/// </summary>
	public void InitOther(ushort key, Vector3 pos, ushort hp, ushort maxHp, short roleId, string name, int weaponId, int exclusiveId1, ushort skillStar1, int exclusiveId2, ushort skillStar2, int exclusiveId3, ushort skillStar3, int dungeonKey, List<int> costumeIDList)
	{
		Init(key, pos, hp, maxHp, roleId, name, dungeonKey, costumeIDList);
		SetWeapon(weaponId);
		skillBase = new MSkillBase[4];
		buttonType = new SKILL_BUTTON_TYPE[4];
		SetSkill(exclusiveId1, 0, 0uL, skillStar1);
		SetSkill(exclusiveId2, 1, 0uL, skillStar2);
		SetSkill(exclusiveId3, 2, 0uL, skillStar3);
	}

	/// <summary>
	/// ClearBuff runs first so the move, shoot and skill flags start from a buff-free state.
	/// InitCostume replaces the costume and with it animationController and weaponTransform.
	/// </summary>
	public void Init(ushort key, Vector3 pos, ushort hp, ushort maxHp, int roleId, string name, int dungeonId, List<int> costumeIDList)
	{
		ClearBuff();
		this.key = key;
		this.hp = hp;
		this.maxHp = maxHp;
		this.roleId = (short)roleId;
		this.dungeonId = dungeonId;
		playerName = name;
		InitPos(pos);
		UpdateHp(hp);
		InitCostume(costumeIDList);
		isDefaultWeapon = false;
		bShoot = false;
		beHitInvincibleSeconds = MConfig.Config.constant[34].value;
		isInvincible = false;
		nameMesh.text = name;
	}

	/// <summary>
	/// Sets up a player for the match room: only name, position, costume and weapon. Health, buffs
	/// and skills are left untouched. The costume is built before SetWeapon for the same reason as
	/// in InitOther.
	/// </summary>
	public void InitPlayerInMatchRoom(ushort key, Vector3 pos, short roleId, string name, int weaponId, List<int> costumeIDList)
	{
		this.key = key;
		this.roleId = roleId;
		playerName = name;
		nameMesh.text = name;
		base.transform.position = pos;
		Debug.Log(pos);
		InitCostume(costumeIDList);
		SetWeapon(weaponId);
	}

	public void InitWeaponAndSkillPower()
	{
		if (isLocal)
		{
			skillPowerBar.SetActive(true);
			DataMgr.playerData.InitSkillPower();
		}
	}

	public void OnPlayerInit(object proto)
	{
		MPtPlayerInit mPtPlayerInit = proto as MPtPlayerInit;
		// The message's hp value serves as both current and maximum health.
		Init((ushort)mPtPlayerInit.key, mPtPlayerInit.pos, (ushort)mPtPlayerInit.hp, (ushort)mPtPlayerInit.hp, (int)mPtPlayerInit.roleId, mPtPlayerInit.name, (int)mPtPlayerInit.dungeonId, mPtPlayerInit.listCostumeIds);
		hpLowAnimator.SetFloat("hpPercent", HpPercent);
	}

	public void Reset()
	{
		ResetMove();
		ResetShoot();
		ClearBuff();
	}

	/// <summary>
	/// Ignored while a scene change is running, while in the main dungeon, or while dead. Position
	/// streaming stops at once, and the dungeon is entered 3.2 seconds later from the Delay
	/// callback.
	/// </summary>
	private void OnSummon(object proto)
	{
		if (!MonoSingleton<MSceneManager>.instance.isDungeonChanging && !MonoSingleton<MSceneManager>.instance.isInMainDungeon && hp > 0)
		{
			MPtSummonToDungeon p = proto as MPtSummonToDungeon;
			MGameManager.instance.bossDifficulty = p.difficulty;
			StopSyncPosition();
			MCamera.instance.Shake(0.15f, 3f);
			canShakeCamera = false;
			Delay(3.2f, delegate
			{
				MonoSingleton<MSceneManager>.instance.EnterDungeon(p.dungeonKey);
				canShakeCamera = true;
			});
		}
	}

	private void OnHpChange(object proto)
	{
		MPtHpChange mPtHpChange = proto as MPtHpChange;
		// changeVal is a delta added to current health. true asks SetNewHp to display the change.
		SetNewHp(hp + mPtHpChange.changeVal, true);
	}

	private void OnTransport(object proto)
	{
		MPtTransport mPtTransport = proto as MPtTransport;
		InitPos(new Vector3(mPtTransport.x, mPtTransport.y));
	}

	private void OnAttrUpdate(params object[] args)
	{
		// Speed base is playerData.speed / constant 8 * constant 7 + constant 6. For example, 50 /
		// 100 * 2 + 1 = 2, and the final-speed buff is then applied on top. Recomputing speed also
		// changes the shot interval through the attack-speed buff.
		maxHp = (short)DataMgr.playerData.hp;
		speed = (float)(DataMgr.playerData.speed / (double)MConstant.GetConstant(8) * (double)MConstant.GetConstant(7) + (double)MConstant.GetConstant(6));
		speed = GetAttrValWithBuff(HeroAttr.ATTR_FINAL_SPD, speed);
		UpdateShootInterval();
	}

	/// <summary>
	/// args[0] is the experience gained and args[1] the number of levels gained. Zero experience
	/// shows no floating text. A level gain raises LocalPlayerLevelUp and shows the new level.
	/// </summary>
	private void OnExpChange(params object[] args)
	{
		int exp = (int)args[0];
		int lvUp = (int)args[1];
		lvChange += lvUp;
		if (lvChange > 0)
		{
			expBeforeBattle += exp;
		}
		if (exp != 0)
		{
			HUDRoot.NewText(string.Format("+{0}Exp", exp), base.transform, bl_HUDText.Instance.exp, 20, 20f, -1f, 2.2f, bl_Guidance.Up);
		}
		if (lvUp > 0)
		{
			EventManager.CallEvent(EventID.LocalPlayerLevelUp, base.transform, new Vector2(0f, 0.8f));
			HUDRoot.NewText(string.Format("Lv Up!{0}", DataMgr.playerData.lv), base.transform, bl_HUDText.Instance.lvUp, 50, 20f, 1f, 4.2f, bl_Guidance.RightUp);
		}
	}

	/// <summary>
	/// args holds, in order: dungeon id, type, level, spawn x, spawn y, server timestamp. Id 1
	/// takes the first branch: full heal, plus the level-up window and the one-time tutorial guide
	/// for the local player. Any other id brings the player and monster managers into the dungeon,
	/// starts position streaming, and sends player and monster info requests.
	/// </summary>
	private void OnEnterDungeon(params object[] args)
	{
		int newDungeonId = (int)args[0];
		dungeonType = (ushort)args[1];
		dungeonLevel = (ushort)args[2];
		float x = (float)args[3];
		float y = (float)args[4];
		int serverTimestamp = (int)args[5];
		dungeonId = newDungeonId;
		if (newDungeonId == 1)
		{
			SetNewHp(maxHp);
			if (isLocal)
			{
				if (DataMgr.playerData.lv != DataMgr.playerData.lvBeforeBattle)
				{
					UIMixedManager.OpenUIWindow<LevelUpWindow>(null, DataMgr.playerData.lvBeforeBattle, DataMgr.playerData.lv, DataMgr.playerData.expBeforeBattle, DataMgr.playerData.exp);
				}
				if (MGameManager.instance.isInTutorial && MonoSingleton<MSceneManager>.instance.isInMainScene)
				{
					MGameManager.instance.isInTutorial = false;
					Object.Instantiate(PrefabManager.instance.tutorialDungeonGuide, new Vector3(-0.2f, 0.6f, 0f), Quaternion.identity);
				}
				MPlayerManager.instance.EnterMainDungeon();
			}
		}
		else
		{
			MPlayerManager.instance.EnterDungeon();
			MMonsterManager.instance.EnterDungeon();
			StartSyncPosition();
			MPtPlayerInfos.Send(MProtocolManager.SendByteBuffer);
			MPtMonsterInfos.Send(MProtocolManager.SendByteBuffer);
		}
		// This part runs for every dungeon: unlock movement, move to the spawn point, clear move,
		// shoot and buff state, revive if dead, and reset the camera to the spawn at z -10.
		MatchManager.instance.Reset();
		if (MoveJoystick.instance != null)
		{
			MoveJoystick.instance.ResetJoystick();
		}
		EnableMoving();
		InitPos(new Vector3(x, y));
		Reset();
		Resurrection();
		StopGeneratingRunSmoke();
		MCamera.instance.Reset(new Vector3(x, y, -10f));
		if (this.onPlayerEnterDungeon != null)
		{
			this.onPlayerEnterDungeon(newDungeonId);
		}
	}

	/// <summary>
	/// Also registered for LeaveDungeon, and its args are ignored. It does nothing unless the
	/// dungeon data marks the local player dead. Otherwise it restores controls, UI, collider and
	/// HP bar, and marks other players alive.
	/// </summary>
	public void Resurrection(params object[] args)
	{
		if (!DataMgr.dungeonData.IsLocalPlayerDead())
		{
			return;
		}
		DataMgr.dungeonData.SetLocalPlayerDead(false);
		if (playerDead != null)
		{
			playerDead.gameObject.SetActive(false);
		}
		if (monsterDetection != null)
		{
			monsterDetection.ReSendMonsterDistance();
		}
		SetPlayerCtrlState(true);
		ShowUI();
		SetPlayerColliderState(true);
		hpBar.SetActive(true);
		EventManager.CallEvent(EventID.LocalSkillButtonEnable);
		EventManager.CallEvent(EventID.TeamUIShow, roleId, null, null, null);
		DataMgr.dungeonData.SetOtherPlayerDead(false);
	}

	/// <summary>
	/// The low-health animator gets the new health fraction only on the local player, and not while
	/// it is dying.
	/// </summary>
	public override void SetNewHp(int newHp, bool bShowChange = false)
	{
		base.SetNewHp(newHp, bShowChange);
		if (isLocal && !isDying)
		{
			hpLowAnimator.SetFloat("hpPercent", HpPercent);
		}
	}

	public void RemoveDrop(int dropKey)
	{
		if (dicDrop.ContainsKey(dropKey))
		{
			dicDrop.Remove(dropKey);
		}
	}

	/// <summary>
	/// Linear scan for the closest non-null drop. The -1 start value marks "nothing found yet".
	/// With no drops, or only null ones, it returns 0. With drops 1.5 and 0.8 units away, it
	/// returns the key of the 0.8 one.
	/// </summary>
	private int GetNearestDropId()
	{
		int result = 0;
		float nearestDistance = -1f;
		foreach (KeyValuePair<int, DropItem> item in dicDrop)
		{
			if (item.Value != null)
			{
				float dist = Vector3.Distance(base.transform.position, item.Value.transform.position);
				if (nearestDistance < 0f || dist < nearestDistance)
				{
					nearestDistance = dist;
					result = item.Key;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// On entering the main dungeon, the local player shows its skill power bar and restarts skill
	/// power, and a remote player hides its bar. On every scene change, all skill aim indicators
	/// are hidden and the skill sticks are reset.
	/// </summary>
	private void OnSceneChanged(Scene arg0, Scene arg1)
	{
		if (MonoSingleton<MSceneManager>.instance.isInMainDungeon)
		{
			if (isLocal)
			{
				skillPowerBar.SetActive(true);
				DataMgr.playerData.InitSkillPower();
			}
			else
			{
				skillPowerBar.SetActive(false);
			}
		}
		if (skillLine != null)
		{
			skillLine.gameObject.SetActive(false);
		}
		if (skillCircle != null)
		{
			skillCircle.gameObject.SetActive(false);
		}
		if (skillCircleBase != null)
		{
			skillCircleBase.gameObject.SetActive(false);
		}
		EventManager.CallEvent(EventID.ResetskillSticks);
	}

	public void HideAll()
	{
		HideUI();
		transformCostume.gameObject.SetActive(false);
	}

	public void ShowAll()
	{
		ShowUI();
		transformCostume.gameObject.SetActive(true);
	}

	public void HideCostume()
	{
		transformCostume.gameObject.SetActive(false);
	}

	public void ShowCostume()
	{
		transformCostume.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the parents of the HP and skill power bars and the child named "LocalCircle". ShowUI
	/// reverses this.
	/// </summary>
	public void HideUI()
	{
		hpBar.transform.parent.gameObject.SetActive(false);
		skillPowerBar.transform.parent.gameObject.SetActive(false);
		base.transform.Find("LocalCircle").gameObject.SetActive(false);
	}

	public void ShowUI()
	{
		hpBar.transform.parent.gameObject.SetActive(true);
		skillPowerBar.transform.parent.gameObject.SetActive(true);
		base.transform.Find("LocalCircle").gameObject.SetActive(true);
	}

	/// <summary>
	/// CanMove also clears moveDirection whenever movement is blocked.
	/// </summary>
	private void UpdateBuffState()
	{
		canMove = CanMove();
		canShoot = CanShoot();
		canSkill = CanSkill();
	}

	/// <summary>
	/// Sets only shooting and skills. canMove is left as it was.
	/// </summary>
	public void SetPlayerCtrlState(bool state)
	{
		canShoot = state;
		canSkill = state;
	}

	/// <summary>
	/// Deletes run before the add, so an index that is both deleted and sent again in one message
	/// ends up present.
	/// </summary>
	public void OnBuffUpdate(MPtBuffUpdate p)
	{
		DelBuff(p.listDel);
		AddBuff(p.buff);
		UpdateBuff();
	}

	/// <summary>
	/// Expiry coroutines still pending afterwards find no matching entry and do nothing.
	/// </summary>
	public void ClearBuff()
	{
		dicBuff.Clear();
		localBuffEffectIndexSet.Clear();
		UpdateBuff();
	}

	public void AddBuff(MPsBuffInfo buff)
	{
		// Buff index 0 is ignored. Re-adding an existing index replaces the stored entry; the
		// earlier expiry coroutine then finds a different entry and leaves it in place.
		if (buff.buffIndex != 0)
		{
			dicBuff[buff.buffIndex] = new BuffInfo(buff);
			SetBuffTime(dicBuff[buff.buffIndex]);
			switch (MConfig.Config.buff[buff.buffId].buff_type)
			{
			// buff_type 7, 5, 8, 9 and 10 each spawn their own effect from the "buff" pool,
			// parented to the player, some raised above it. Other types spawn nothing.
			case 7:
				PoolManager.Pools[stringBuff].Spawn(PrefabManager.instance.aniBuffFinalSpeed, base.transform.position, Quaternion.identity, base.transform);
				break;
			case 5:
				PoolManager.Pools[stringBuff].Spawn(PrefabManager.instance.aniBuffDef, base.transform.position, Quaternion.identity, base.transform);
				break;
			case 8:
				PoolManager.Pools[stringBuff].Spawn(PrefabManager.instance.aniBuffSong, base.transform.position + Vector3.up * 0.3f, Quaternion.identity, base.transform);
				break;
			case 9:
				PoolManager.Pools[stringBuff].Spawn(PrefabManager.instance.aniBuffCrit, base.transform.position + Vector3.up * 0.5f, Quaternion.identity, base.transform);
				break;
			case 10:
				PoolManager.Pools[stringBuff].Spawn(PrefabManager.instance.aniBuffSkillPower, base.transform.position + Vector3.up, Quaternion.identity, base.transform);
				break;
			}
		}
	}

	/// <summary>
	/// Removes entries but does not refresh state. The caller must run UpdateBuff, as OnBuffUpdate
	/// does. Indexes that are not present are skipped.
	/// </summary>
	public void DelBuff(List<int> listBuffIndex)
	{
		foreach (int item in listBuffIndex)
		{
			if (dicBuff.ContainsKey(item))
			{
				dicBuff.Remove(item);
				localBuffEffectIndexSet.Remove(item);
			}
		}
	}

	public void DelBuff(int index)
	{
		if (dicBuff.ContainsKey(index))
		{
			dicBuff.Remove(index);
			localBuffEffectIndexSet.Remove(index);
		}
	}

	/// <summary>
	/// Flags are recomputed first, because UpdateBuffEffect may then override canSkill for the frog
	/// form. Effects that only the local player sees come next, then icons.
	/// </summary>
	public void UpdateBuff()
	{
		UpdateBuffState();
		if (isLocal)
		{
			UpdateLocalBuffEffect();
		}
		UpdateBuffIcon();
		UpdateBuffEffect();
	}

	/// <summary>
	/// Shows the child named "blind" during a blind buff. It switches the poison look on the
	/// animation controller and picks the buffed or plain speed.
	/// </summary>
	private void UpdateLocalBuffEffect()
	{
		if (HasBuffType(BuffType.BUFF_BLIND))
		{
			Transform blind = base.transform.Find("blind");
			if (blind != null)
			{
				blind.gameObject.SetActive(true);
			}
		}
		else
		{
			Transform blind = base.transform.Find("blind");
			if (blind != null)
			{
				blind.gameObject.SetActive(false);
			}
		}
		if (HasBuffType(BuffType.BUFF_POISON))
		{
			if (animationController != null)
			{
				animationController.SetPoison();
			}
		}
		else if (animationController != null)
		{
			animationController.RemovePoison();
		}
		if (HasBuffType(BuffType.BUFF_FINAL_SPD))
		{
			speed = GetAttrValWithBuff(HeroAttr.ATTR_FINAL_SPD, speed);
		}
		else
		{
			speed = (float)(DataMgr.playerData.speed / (double)MConstant.GetConstant(8) * (double)MConstant.GetConstant(7) + (double)MConstant.GetConstant(6));
		}
	}

	private void UpdateBuffEffect()
	{
		// The frog form swaps the costume animation for a frog model under transformCostume. It is
		// created only once, while buffFrogRef is empty.
		bool isFrog = HasBuffType(BuffType.BUFF_PLAYER_FROG);
		if (isFrog && buffFrogRef == null)
		{
			canSkill = false;
			buffFrogRef = Object.Instantiate(PrefabManager.instance.buffFrog, transformCostume);
			animationController.gameObject.SetActive(false);
		}
		else if (!isFrog)
		{
			// This recomputes canSkill from the buffs whenever no frog is present, so silence,
			// dizzy or freeze still block skills.
			canSkill = CanSkill();
			if (buffFrogRef != null)
			{
				Object.Destroy(buffFrogRef.gameObject);
			}
			if (animationController != null)
			{
				animationController.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Fills icon slots in order, one for each buff whose config icon is above 0, loading the
	/// sprite by icon id from the "icon_buff" bundle.
	/// </summary>
	private void UpdateBuffIcon()
	{
		int iconCount = 0;
		foreach (KeyValuePair<int, BuffInfo> item in dicBuff)
		{
			int icon = MConfig.Config.buff[item.Value.info.buffId].icon;
			if (icon > 0)
			{
				GameObject buffIcon = GetBuffIcon(iconCount);
				buffIcon.gameObject.SetActive(true);
				Sprite sprite = ResourceManager.LoadPngFromBundle("icon_buff", icon) as Sprite;
				buffIcon.GetComponent<SpriteRenderer>().sprite = sprite;
				buffIcon.transform.localScale = Vector3.one * 2f;
				iconCount++;
			}
		}
		for (int i = dicBuff.Count; i < listBuffIcon.Count; i++)
		{
			listBuffIcon[i].gameObject.SetActive(false);
		}
		// Icons are centred on the length of the icon list. With three slots, startX = -(3 - 1) /
		// 2 * 0.12 = -0.12, giving x = -0.12, 0 and 0.12.
		float spacing = 0.12f;
		float startX = -1f * (float)(listBuffIcon.Count - 1) / 2f * spacing;
		for (int j = 0; j < iconCount; j++)
		{
			listBuffIcon[j].transform.localPosition = new Vector3(startX + spacing * (float)j, 0f, 0f);
		}
	}

	/// <summary>
	/// The expiry timer starts only while this component is active and enabled. Otherwise the buff
	/// stays until a server delete or ClearBuff.
	/// </summary>
	private void SetBuffTime(BuffInfo buff)
	{
		if (base.isActiveAndEnabled)
		{
			StartCoroutine(BuffCoroutine(buff));
		}
	}

	private IEnumerator BuffCoroutine(BuffInfo buff)
	{
		yield return new WaitForSeconds(buff.endTime);
		// The buff is removed by index only if this index still holds the same buff entry.
		BuffInfo current;
		if (dicBuff.TryGetValue(buff.info.buffIndex, out current) && current == buff)
		{
			DelBuff(buff.info.buffIndex);
			UpdateBuff();
		}
		yield return null;
	}

	/// <summary>
	/// index may be at most one past the end, so the list grows one slot at a time. UpdateBuffIcon
	/// counts upward from 0, which keeps to this.
	/// </summary>
	private GameObject GetBuffIcon(int index)
	{
		if (index >= listBuffIcon.Count)
		{
			listBuffIcon.Add(CreateBuffIcon(index));
		}
		return listBuffIcon[index];
	}

	/// <summary>
	/// New icons sit under the child named "buff_pos". UpdateBuffIcon then resets their scale to 2.
	/// </summary>
	private GameObject CreateBuffIcon(int index)
	{
		GameObject icon = new GameObject("buff_" + index);
		icon.transform.parent = base.transform.Find("buff_pos");
		icon.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
		icon.AddComponent<SpriteRenderer>();
		return icon;
	}

	/// <summary>
	/// Linear scan of the active buffs, looking up each buffId in the buff config.
	/// </summary>
	private bool HasBuffType(BuffType buffType)
	{
		int type = (int)buffType;
		foreach (KeyValuePair<int, BuffInfo> item in dicBuff)
		{
			if (MConfig.Config.buff[item.Value.info.buffId].buff_type == type)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Dizzy, freeze or palsy block movement.
	/// </summary>
	private bool CanMove()
	{
		if (HasBuffType(BuffType.BUFF_DIZZY) || HasBuffType(BuffType.BUFF_FREEZE) || HasBuffType(BuffType.BUFF_PALSY))
		{
			moveDirection = Vector3.zero;
			return false;
		}
		return true;
	}

	/// <summary>
	/// Dizzy, freeze or the frog form block shooting. Dizzy, freeze or silence block skills in
	/// CanSkill.
	/// </summary>
	private bool CanShoot()
	{
		return !HasBuffType(BuffType.BUFF_DIZZY) && !HasBuffType(BuffType.BUFF_FREEZE) && !HasBuffType(BuffType.BUFF_PLAYER_FROG);
	}

	private bool CanSkill()
	{
		return !HasBuffType(BuffType.BUFF_DIZZY) && !HasBuffType(BuffType.BUFF_FREEZE) && !HasBuffType(BuffType.BUFF_SILENCE);
	}

	/// <summary>
	/// Adds the matching buff bonus and clamps the result at 0. Any other attribute is logged and
	/// returned unchanged.
	/// </summary>
	private float GetAttrValWithBuff(HeroAttr attrType, float val)
	{
		switch (attrType)
		{
		case HeroAttr.ATTR_ATK_SPD:
			val += GetBuffAddition(BuffType.BUFF_ATK_SPD, val);
			val = Mathf.Max(val, 0f);
			break;
		case HeroAttr.ATTR_FINAL_SPD:
			val += GetBuffAddition(BuffType.BUFF_FINAL_SPD, val);
			val = Mathf.Max(val, 0f);
			break;
		default:
			Debug.LogWarning("undefined attr buff addition!!, attrType:" + attrType);
			break;
		}
		return val;
	}

	/// <summary>
	/// result is overwritten, not summed. If several unused buffs of the type are present, the last
	/// one visited gives the bonus. The bonus is param[0] plus val * param[1] / 10000. With param
	/// 0.5 and 2000 and val 3, that is 0.5 + 0.6 = 1.1.
	/// </summary>
	private float GetBuffAddition(BuffType buffType, float val)
	{
		float result = 0f;
		int type = (int)buffType;
		foreach (KeyValuePair<int, BuffInfo> item in dicBuff)
		{
			// Each buff index is counted at most once across all calls, until DelBuff clears it
			// from localBuffEffectIndexSet. A second call for the same buff adds nothing; only
			// buffs of the checked type are marked used.
			if (!localBuffEffectIndexSet.Contains(item.Key))
			{
				MConfig.conf_buff conf_buff = MConfig.Config.buff[item.Value.info.buffId];
				if (conf_buff.buff_type == type)
				{
					localBuffEffectIndexSet.Add(item.Key);
					result = conf_buff.param[0];
					if (conf_buff.param.Count > 1)
					{
						result += val * (float)conf_buff.param[1] / 10000f;
					}
				}
			}
		}
		return result;
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		// Only monster bullets that are not already being destroyed count. Only a local player
		// outside its invincibility window reports the hit, through a separate message in Rank
		// dungeons, and starts a new invincibility window.
		if (other.transform.CompareTag(MTag.Bullet))
		{
			MBullet bullet = other.GetComponent<MBullet>();
			if (!bullet.isMonster || bullet.isDestroying)
			{
				return;
			}
			if (isLocal && !isInvincible)
			{
				if (dungeonType == DungeonType.Rank)
				{
					MPtRankBeHit.Send(MProtocolManager.SendByteBuffer, bullet.monsterId, (ushort)bullet.bulletIndex);
				}
				else
				{
					MPtBeHurtByMonster.Send(MProtocolManager.SendByteBuffer, bullet.monsterId, (ushort)bullet.bulletIndex);
				}
				if (canShakeCamera)
				{
					hitAnimator.SetTrigger("hit");
					MCamera.instance.Shake(0.1f, 0.05f);
				}
				StopCoroutine(BeHitCoroutine());
				StartCoroutine(BeHitCoroutine());
			}
			// A non-penetrating bullet is exploded if it can explode, then destroyed and flagged.
			// This keeps a second trigger in the same frame from counting it again.
			if (!bullet.isPenetrable)
			{
				if (bullet.canExplode)
				{
					bullet.Explode();
				}
				bullet.DestroySelf();
				bullet.isDestroying = true;
			}
			else
			{
				bullet.isDestroying = false;
			}
		}
		else if (isLocal && other.transform.CompareTag(MTag.Drop))
		{
			DropItem dropItem = other.GetComponent<DropItem>();
			dicDrop[dropItem.info.itemIndex] = dropItem;
			int nearestDropId = GetNearestDropId();
			EventManager.CallEvent(EventID.PickChange, nearestDropId);
		}
		else if (other.transform.CompareTag(MTag.Gold))
		{
			DropGold gold = other.GetComponent<DropGold>();
			gold.col.enabled = false;
			gold.FlyToPlayer(base.transform);
		}
		else if (other.transform.CompareTag(MTag.Energy))
		{
			DropEnergy energy = other.GetComponent<DropEnergy>();
			energy.col.enabled = false;
			energy.FlyToPlayer(base.transform);
		}
	}

	/// <summary>
	/// Leaving a drop's trigger removes it and reports the new nearest drop, or 0 if none remain.
	/// </summary>
	public void OnTriggerExit2D(Collider2D other)
	{
		if (isLocal && other.transform.CompareTag(MTag.Drop))
		{
			MPsDropInfo info = other.GetComponent<DropItem>().info;
			if (dicDrop.ContainsKey(info.itemIndex))
			{
				dicDrop.Remove(info.itemIndex);
			}
			int nearestDropId = GetNearestDropId();
			EventManager.CallEvent(EventID.PickChange, nearestDropId);
		}
	}

	/// <summary>
	/// Sets the invincible flag and look for beHitInvincibleSeconds, then clears both.
	/// </summary>
	private IEnumerator BeHitCoroutine()
	{
		isInvincible = true;
		animationController.SetInvincible();
		yield return new WaitForSeconds(beHitInvincibleSeconds);
		isInvincible = false;
		animationController.RemoveInvincible();
	}

	/// <summary>
	/// Called with no argument, it disables the collider.
	/// </summary>
	public void SetPlayerColliderState(bool state = false)
	{
		col.enabled = state;
	}

	/// <summary>
	/// Destroys the current first costume child and builds a new costume from costumePrefab.
	/// animationController, costumeController and weaponTransform all come from the new instance.
	/// </summary>
	private void InitCostume(List<int> idList)
	{
		if (transformCostume.childCount > 0)
		{
			Transform child = transformCostume.GetChild(0);
			if (child != null)
			{
				Object.Destroy(child.gameObject);
			}
		}
		GameObject costume = Object.Instantiate(costumePrefab, transformCostume.position, Quaternion.identity, transformCostume);
		animationController = costume.GetComponent<MPlayerAnimationController>();
		costumeController = costume.GetComponent<CostumeController>();
		costumeController.InitCostume(idList);
		weaponTransform = costume.transform.Find("weapon");
	}

	/// <summary>
	/// Re-skins the existing costume instance without rebuilding it.
	/// </summary>
	public void OnCostumeUpdate(object proto)
	{
		MPtPlayerCostume mPtPlayerCostume = proto as MPtPlayerCostume;
		costumeController.InitCostume(mPtPlayerCostume.idList);
	}

	/// <summary>
	/// Both interpolation endpoints are set to the new point, so a remote player does not glide
	/// from its old spot.
	/// </summary>
	public void InitPos(Vector3 pos)
	{
		base.transform.position = pos;
		lastPosition = pos;
		nextPosition = pos;
	}

	/// <summary>
	/// If the shown position has drifted more than 0.5 units (squared 0.25) from lastPosition, it
	/// snaps back there first. The targets then shift: the old target becomes lastPosition and p
	/// becomes the new target.
	/// </summary>
	public void GoToPosition(Vector3 p)
	{
		if (bUpdateSyncPosition)
		{
			if (Vector3.SqrMagnitude(base.transform.position - lastPosition) > 0.25f)
			{
				base.transform.position = lastPosition;
			}
			lastPosition = nextPosition;
			nextPosition = p;
		}
	}

	/// <summary>
	/// Only the local player streams, and never in the main dungeon. Any running loop is stopped
	/// first, so at most one sync coroutine runs at a time.
	/// </summary>
	public void StartSyncPosition()
	{
		if (isLocal && !MonoSingleton<MSceneManager>.instance.isInMainDungeon)
		{
			StopSyncPosition();
			syncCo = StartCoroutine(syncPosition());
		}
	}

	public void DelayStartSyncPosition(float time)
	{
		Delay(time, delegate
		{
			StartSyncPosition();
		});
	}

	/// <summary>
	/// Sends at once, then every 0.1 seconds until StopSyncPosition stops it.
	/// </summary>
	private IEnumerator syncPosition()
	{
		while (true)
		{
			MPtPlayerSyncPosition.Send(syncPositionBuilder, base.transform.position);
			yield return syncPositionDelay;
		}
	}

	public void StopSyncPosition()
	{
		if (isLocal && syncCo != null)
		{
			StopCoroutine(syncCo);
		}
	}

	public void DelayEnableUpdateSyncPosition(float time, Vector3 p)
	{
		Delay(time, delegate
		{
			EnableUpdateSyncPosition(p);
		});
	}

	/// <summary>
	/// Snaps to p, drops old velocity and resumes easing.
	/// </summary>
	public void EnableUpdateSyncPosition(Vector3 p)
	{
		base.transform.position = p;
		nextPosition = p;
		lastPosition = p;
		v = Vector3.zero;
		bUpdateSyncPosition = true;
	}

	/// <summary>
	/// Freezes the target where the player stands now and pauses easing.
	/// </summary>
	public void DisableUpdateSyncPosition()
	{
		nextPosition = base.transform.position;
		v = Vector3.zero;
		bUpdateSyncPosition = false;
	}

	/// <summary>
	/// Does nothing while movement is blocked. Otherwise it starts the run animation, position
	/// streaming and the smoke trail together.
	/// </summary>
	public void MoveStart()
	{
		if (canMove)
		{
			animationController.Run();
			StartSyncPosition();
			StartGeneratingRunSmoke();
		}
	}

	/// <summary>
	/// After moving, the player faces the nearest monster if it may shoot. Otherwise it faces the
	/// stick direction. The shot emitter is moved to the muzzle each step.
	/// </summary>
	public void Move(Vector2 d)
	{
		if (canMove)
		{
			Translate(d);
			moveDirection = d;
			Transform closestMonster = shootDetection.GetClosestMonster();
			if (transformBullet != null)
			{
				shot.transform.position = transformBullet.position;
			}
			if ((bool)closestMonster && canShoot)
			{
				ChangeDirection(closestMonster.position - base.transform.position);
			}
			else
			{
				ChangeDirection(d);
			}
		}
	}

	/// <summary>
	/// Outside the main dungeon, one last position message gives others the resting point before
	/// streaming stops.
	/// </summary>
	public void MoveEnd()
	{
		animationController.Idle();
		if (isLocal)
		{
			if (!MonoSingleton<MSceneManager>.instance.isInMainDungeon)
			{
				MPtPlayerSyncPosition.Send(syncPositionBuilder, base.transform.position);
			}
			StopSyncPosition();
			StopGeneratingRunSmoke();
		}
	}

	/// <summary>
	/// Also runs MoveEnd, so the animation, sync and smoke stop at once.
	/// </summary>
	public void DisableMoving()
	{
		canMove = false;
		MoveEnd();
	}

	public void EnableMoving()
	{
		canMove = true;
	}

	/// <summary>
	/// A negative x turns the costume 180 degrees about Y and measures the weapon angle from left,
	/// negated because of that turn. d = (-1, 1) gives SignedAngle -45, so the weapon is rotated
	/// +45. d = (1, 1) gives 45. An x of exactly 0 changes neither.
	/// </summary>
	private void ChangeDirection(Vector2 d)
	{
		if (d.x < 0f)
		{
			transformCostume.rotation = Quaternion.Euler(vectorUp * 180f);
			weaponTransform.localRotation = Quaternion.AngleAxis(0f - Vector2.SignedAngle(vector2Left, d), vectorForward);
		}
		else if (d.x > 0f)
		{
			transformCostume.rotation = identity;
			weaponTransform.localRotation = Quaternion.AngleAxis(Vector2.SignedAngle(vector2Right, d), vectorForward);
		}
	}

	private void ResetMove()
	{
		if (transformCostume != null)
		{
			transformCostume.rotation = Quaternion.identity;
		}
		if (weaponTransform != null)
		{
			weaponTransform.localRotation = Quaternion.identity;
		}
		if (animationController != null)
		{
			animationController.Idle();
		}
	}

	/// <summary>
	/// Probes from the collider centre, 0.45 units sideways and 0.24 units vertically. A blocked
	/// side keeps only the vertical part, and a blocked top or bottom keeps only the horizontal
	/// part. For example, (0.7, 0.7) against a wall on the right becomes (0, 0.7). A final probe
	/// along the result stops all movement if it still hits.
	/// </summary>
	private void Translate(Vector3 d)
	{
		if (d.x >= 0f)
		{
			hit = Physics2D.Raycast(col.bounds.center, vectorRight, 0.45f, obstacalLayer);
			if ((bool)hit)
			{
				d = vectorUp * d.y;
			}
		}
		if (d.x <= 0f)
		{
			hit = Physics2D.Raycast(col.bounds.center, vectorLeft, 0.45f, obstacalLayer);
			if ((bool)hit)
			{
				d = vectorUp * d.y;
			}
		}
		if (d.y >= 0f)
		{
			hit = Physics2D.Raycast(col.bounds.center, vectorUp, 0.24f, obstacalLayer);
			if ((bool)hit)
			{
				d = vectorRight * d.x;
			}
		}
		if (d.y <= 0f)
		{
			hit = Physics2D.Raycast(col.bounds.center, vectorDown, 0.24f, obstacalLayer);
			if ((bool)hit)
			{
				d = vectorRight * d.x;
			}
		}
		hit = Physics2D.Raycast(col.bounds.center, d, 0.24f, obstacalLayer);
		if ((bool)hit)
		{
			d = Vector3.zero;
		}
		base.transform.Translate(d * speed * Time.deltaTime);
	}

	/// <summary>
	/// First puff after 0.2 seconds, then one every 0.2 seconds, 0.15 units below the player.
	/// </summary>
	private IEnumerator GenerateRunSmoke()
	{
		yield return runSmokeDelay;
		while (true)
		{
			PoolManager.Pools[stringRunsmoke].Spawn(runSmokePrefab, base.transform.position - vectorUp * 0.15f, identity);
			yield return runSmokeDelay;
		}
	}

	/// <summary>
	/// Stops any running trail first, so only one smoke loop runs.
	/// </summary>
	private void StartGeneratingRunSmoke()
	{
		StopGeneratingRunSmoke();
		smokeCo = StartCoroutine(GenerateRunSmoke());
	}

	private void StopGeneratingRunSmoke()
	{
		if (smokeCo != null)
		{
			StopCoroutine(smokeCo);
		}
	}

	/// <summary>
	/// Returns at once without a weaponTransform. The old shot emitter and weapon model are
	/// destroyed. An id of 0 or less leaves the player unarmed, with shot null.
	/// </summary>
	public void SetWeapon(int weaponId)
	{
		if (weaponTransform == null)
		{
			return;
		}
		if (shot != null)
		{
			Object.Destroy(shot.gameObject);
			shot = null;
		}
		if ((bool)weaponTransform && weaponTransform.childCount > 0)
		{
			Object.Destroy(weaponTransform.GetChild(0).gameObject);
		}
		isDefaultWeapon = false;
		int bulletId = 0;
		int modelId = 0;
		WeaponElementType elementType = WeaponElementType.ELEMENT_NONE;
		if (weaponId > 0)
		{
			if ((bool)weaponTransform)
			{
				modelId = MConfig.Config.item_weapon[weaponId].modle_id;
				// The model is loaded by the config model id with the "w_" prefix. Its
				// "bulletPosition" child becomes the muzzle.
				GameObject weaponPrefab = ResourceManager.LoadPrefabFromBundle("weapon", "w_", modelId) as GameObject;
				if (weaponPrefab == null)
				{
					Debug.LogError(string.Format("weapon null:{0}", modelId));
				}
				else
				{
					weaponTransform.rotation = Quaternion.identity;
					GameObject weapon = Object.Instantiate(weaponPrefab, weaponTransform.position, Quaternion.identity, weaponTransform);
					transformBullet = weapon.transform.Find("bulletPosition");
					animationController.weaponAnimator = weapon.GetComponent<Animator>();
				}
			}
			if (transformBullet != null)
			{
				MConfig.conf_item_weapon conf_item_weapon = MConfig.Config.item_weapon[weaponId];
				bulletId = conf_item_weapon.bullet;
				elementType = (WeaponElementType)conf_item_weapon.element;
				// The bullet pattern is loaded as "p" plus the bullet id. It is parented to the
				// player, not to the weapon, which is why Move keeps moving it to the muzzle.
				GameObject shotPrefab = ResourceManager.LoadPrefabFromBundle("bulletpattern", "p", bulletId) as GameObject;
				if (shotPrefab == null)
				{
					Debug.LogError(string.Format("bulletId null :{0}", bulletId));
				}
				else
				{
					shot = Object.Instantiate(shotPrefab, transformBullet.position, Quaternion.identity, base.transform).GetComponent<UbhBaseShot>();
					shot.isPlayerBullet = true;
					shot.isMonster = false;
					shot.bulletId = bulletId;
					shot.elementType = elementType;
					shot.SetPlayerBulletPrefab(isLocal);
				}
			}
		}
	}

	private void OnUpdateWeapon(params object[] args)
	{
		if (DataMgr.bagData != null)
		{
			int equipId = DataMgr.bagData.GetEquipId(EquipType.Weapon);
			SetWeapon(equipId);
			UpdateShootInterval();
		}
	}

	/// <summary>
	/// No equipped weapon disables shooting. Otherwise attacks per second = base speed with the
	/// attack-speed buff + base * constant 10 * (dex / constant 11), and the interval is its
	/// inverse. Base 2, no buff and a dex factor of 0.5 give 2 + 1 = 3, so about 0.333 seconds.
	/// </summary>
	public void UpdateShootInterval()
	{
		int equipId = DataMgr.bagData.GetEquipId(EquipType.Weapon);
		if (equipId == 0)
		{
			DisableShooting();
			return;
		}
		EnableShooting();
		float baseAspd = MConfig.Config.item_weapon[equipId].base_aspd;
		float dexFactor = MConstant.GetConstant(10) * (DataMgr.playerData.dex / MConstant.GetConstant(11));
		shootInterval = GetAttrValWithBuff(HeroAttr.ATTR_ATK_SPD, baseAspd) + baseAspd * dexFactor;
		shootInterval = 1f / shootInterval;
	}

	private void SetDefaultWeapon(object arg)
	{
	}

	private void ResetMainWeapon(object arg)
	{
	}

	private void WeaponEnergyStateChanged(params object[] args)
	{
	}

	private void OnWeaponEnergyExist(object args)
	{
	}

	private void ResetShoot()
	{
		isAttackBtnDown = false;
		bShoot = false;
		shootTime = 0f;
	}

	/// <summary>
	/// Arms firing at once only if a full interval has passed. Otherwise CheckShootState arms it
	/// later while the button stays down.
	/// </summary>
	public void BeginShoot()
	{
		isAttackBtnDown = true;
		if (Time.time - lastShootTime >= shootInterval)
		{
			lastShootTime = Time.time;
			shootTime = shootInterval;
			bShoot = true;
		}
	}

	public void StopShoot(GameObject go)
	{
		isAttackBtnDown = false;
		bShoot = false;
	}

	/// <summary>
	/// Re-arms each frame while the button is held, once the interval since the last shot has
	/// passed.
	/// </summary>
	private void CheckShootState()
	{
		if (!bShoot && isAttackBtnDown && Time.time - lastShootTime >= shootInterval)
		{
			lastShootTime = Time.time;
			shootTime = shootInterval;
			bShoot = true;
		}
	}

	private void ProcessKeyboardInput()
	{
		if (Input.GetKeyDown(KeyCode.J) && Time.time - lastShootTime >= shootInterval)
		{
			lastShootTime = Time.time;
			shootTime = shootInterval;
			bShoot = true;
		}
		if (Input.GetKeyUp(KeyCode.J))
		{
			bShoot = false;
		}
	}

	/// <summary>
	/// Blocked when canShoot is false. Outside the main dungeon and outside Single dungeons, the
	/// shot is sent to the server: moveDirection when there is no target, otherwise v. The local
	/// emitter fires either way.
	/// </summary>
	public void ShootBulletToTargetPosition(Transform target, Vector3 v)
	{
		if (!canShoot)
		{
			return;
		}
		animationController.Attack();
		if (shot != null)
		{
			if (!MonoSingleton<MSceneManager>.instance.isInMainDungeon && dungeonType != DungeonType.Single)
			{
				if (target == null)
				{
					MPtPlayerShot.Send(MProtocolManager.SendByteBuffer, moveDirection);
				}
				else
				{
					MPtPlayerShot.Send(MProtocolManager.SendByteBuffer, v);
				}
			}
			shot.SetTarget(target, v);
			MAudioManager.instance.PlayShotClip();
			shot.Shot();
		}
	}

	/// <summary>
	/// Fires toward an offset from the muzzle, with no canShoot check and no network message.
	/// </summary>
	public void ShootBulletToDirection(Vector3 direction)
	{
		animationController.Attack();
		if (shot != null)
		{
			shot.m_targetPosition = transformBullet.position + direction;
			shot.Shot();
		}
	}

	public void DisableShooting()
	{
		canShoot = false;
	}

	public void EnableShooting()
	{
		canShoot = true;
	}

	/// <summary>
	/// args are the current power and the change. The bar's x scale is the clamped fraction, so 30
	/// of 100 gives 0.3.
	/// </summary>
	public void SkillPowerUpdate(params object[] args)
	{
		int currentSkillPower = (int)args[0];
		int offset = (int)args[1];
		float percent = (float)currentSkillPower / (float)DataMgr.playerData.skillPowerMax;
		percent = Mathf.Clamp01(percent);
		if (skillPowerBar != null)
		{
			skillPowerBar.transform.localScale = new Vector3(percent, 1f, 0f);
			ShowSkillPowerChanged(offset);
		}
	}

	/// <summary>
	/// Gains float up. Losses pick left-down or right-down at random. A zero change shows nothing.
	/// </summary>
	private void ShowSkillPowerChanged(int offset)
	{
		if (offset > 0)
		{
			HUDRoot.NewText("+" + offset, base.transform, skillPowerUpColor, 30, 20f, -1f, 2.2f, bl_Guidance.Up);
		}
		else if (offset < 0)
		{
			if (Random.value > 0.5f)
			{
				HUDRoot.NewText(offset.ToString(), base.transform, skillPowerDownColor, 30, 20f, -1f, 2.2f, bl_Guidance.LeftDown);
			}
			else
			{
				HUDRoot.NewText(offset.ToString(), base.transform, skillPowerDownColor, 30, 20f, -1f, 2.2f, bl_Guidance.RightDown);
			}
		}
	}

	public void UpdateSkills(params object[] args)
	{
		SetSkills();
	}

	/// <summary>
	/// Slots 0 to 2 follow the three exclusive equipment keys. Slot 3 always gets general skill
	/// 101.
	/// </summary>
	public void SetSkills()
	{
		ulong equipKey = DataMgr.bagData.GetEquipKey(EquipType.Exclusive);
		ulong equipKey2 = DataMgr.bagData.GetEquipKey(EquipType.Exclusive1);
		ulong equipKey3 = DataMgr.bagData.GetEquipKey(EquipType.Exclusive2);
		SetSkill(equipKey, 0);
		SetSkill(equipKey2, 1);
		SetSkill(equipKey3, 2);
		SetGeneralSkills(3, 101);
	}

	/// <summary>
	/// A key of 0 only tells the local skill UI that the slot is empty. Any skill object already in
	/// the slot is left in place.
	/// </summary>
	public void SetSkill(ulong skillKey, int index)
	{
		if (skillKey > 0)
		{
			int itemId = DataMgr.itemData.items[skillKey].itemId;
			SetSkill(itemId, index, skillKey);
		}
		else if (isLocal)
		{
			EventManager.CallEvent(EventID.SkillUI, index);
		}
	}

	/// <summary>
	/// star 100 selects lookup by item key. Any other star selects lookup by star, which InitOther
	/// uses for remote players. The slot's old skill is destroyed first, and an id of 0 or less
	/// leaves it empty.
	/// </summary>
	public void SetSkill(int itemId, int index, ulong skillKey = 0uL, ushort star = 100)
	{
		if (skillBase[index] != null)
		{
			Object.Destroy(skillBase[index].gameObject);
			skillBase[index] = null;
		}
		if (itemId <= 0)
		{
			if (isLocal)
			{
				EventManager.CallEvent(EventID.SkillUI, index);
			}
			return;
		}
		int skillId = 0;
		skillId = ((star != 100) ? PlayerSkillHelper.GetSkillID(itemId, star) : PlayerSkillHelper.GetSkillID(itemId, skillKey));
		if (skillId > 0)
		{
			int skill_type = MConfig.Config.player_skill[skillId].skill_type;
			int prefab_id = MConfig.Config.player_skill[skillId].prefab_id;
			int cost = MConfig.Config.player_skill[skillId].cost;
			buttonType[index] = (SKILL_BUTTON_TYPE)MConfig.Config.player_skill[skillId].button_type;
			GameObject skillPrefab = ResourceManager.LoadPrefabFromBundle("playerskill", "skill", skill_type, prefab_id) as GameObject;
			if (skillPrefab == null)
			{
				Debug.LogError(string.Format("skillPrefab null:{0}", prefab_id));
				return;
			}
			skillBase[index] = Object.Instantiate(skillPrefab, base.transform.position, Quaternion.identity, base.transform).GetComponent<MSkillBase>();
			skillBase[index].skillId = skillId;
			skillBase[index].skillType = skill_type;
			skillBase[index].cost = cost;
			skillBase[index].Init(this);
			// Skill objects start inactive. Only a local JOYSTICK_DIR_CHARGE skill stays active
			// from the start, and the local UI is told the button type, slot and skill id.
			skillBase[index].gameObject.SetActive(false);
			if (isLocal)
			{
				if (buttonType[index] == SKILL_BUTTON_TYPE.JOYSTICK_DIR_CHARGE)
				{
					skillBase[index].gameObject.SetActive(true);
				}
				EventManager.CallEvent(EventID.SkillUI, buttonType[index], index, skillId);
			}
		}
		else
		{
			Debug.LogError(string.Format("no skill id {0}", itemId));
		}
	}

	/// <summary>
	/// Same build steps as SetSkill, but from a skill id directly. An id of 0 or less is logged and
	/// leaves the slot empty.
	/// </summary>
	public void SetGeneralSkills(int index, int skillId)
	{
		if (skillBase[index] != null)
		{
			Object.Destroy(skillBase[index].gameObject);
			skillBase[index] = null;
		}
		if (skillId <= 0)
		{
			Debug.LogError(string.Format("no skill id {0}", skillId));
			return;
		}
		int skill_type = MConfig.Config.player_skill[skillId].skill_type;
		int prefab_id = MConfig.Config.player_skill[skillId].prefab_id;
		int cost = MConfig.Config.player_skill[skillId].cost;
		buttonType[index] = (SKILL_BUTTON_TYPE)MConfig.Config.player_skill[skillId].button_type;
		GameObject skillPrefab = ResourceManager.LoadPrefabFromBundle("playerskill", "skill", skill_type, prefab_id) as GameObject;
		if (skillPrefab == null)
		{
			Debug.LogError(string.Format("skillPrefab null:{0}", prefab_id));
			return;
		}
		skillBase[index] = Object.Instantiate(skillPrefab, base.transform.position, Quaternion.identity, base.transform).GetComponent<MSkillBase>();
		skillBase[index].skillId = skillId;
		skillBase[index].skillType = skill_type;
		skillBase[index].cost = cost;
		skillBase[index].Init(this);
		skillBase[index].gameObject.SetActive(false);
		if (isLocal)
		{
			if (buttonType[index] == SKILL_BUTTON_TYPE.JOYSTICK_DIR_CHARGE)
			{
				skillBase[index].gameObject.SetActive(true);
			}
			EventManager.CallEvent(EventID.SkillUI, buttonType[index], index, skillId);
		}
	}

	/// <summary>
	/// For a local player, too little skill power cancels the button instead of casting. Remote
	/// players pass CheckSkill and skip the power check.
	/// </summary>
	public void OnSkillBtnBeginSkill(SkillButton button, int index)
	{
		if (CheckSkill(index))
		{
			if (isLocal && !DataMgr.playerData.CheckSkillPowerEnough(skillBase[index].cost))
			{
				if (button != null)
				{
					button.CancelSkill();
				}
			}
			else
			{
				skillBase[index].gameObject.SetActive(true);
				skillBase[index].Begin(Vector2.zero);
			}
		}
	}

	/// <summary>
	/// Local only: hides the indicator that fits the slot's button type and drops the monster lock.
	/// </summary>
	public void OnResetSkillJoystick(MSkillJoystick stick, int index)
	{
		if (!isLocal)
		{
			return;
		}
		closestMonsterPos = null;
		switch (buttonType[index])
		{
		case SKILL_BUTTON_TYPE.JOYSTICK_DIR:
		case SKILL_BUTTON_TYPE.JOYSTICK_DIR_CHARGE:
			skillCircleBase.gameObject.SetActive(false);
			skillLine.gameObject.SetActive(false);
			break;
		case SKILL_BUTTON_TYPE.JOYSTICK_POS:
		case SKILL_BUTTON_TYPE.JOYSTICK_POS_CHARGE:
			SetSkillCircles(false);
			break;
		}
	}

	/// <summary>
	/// The direction comes from the locked monster if there is one, otherwise from the thumb
	/// vector. For local casts, a null stick skips the skill power check. For remote players,
	/// thumbPosition already carries the cast data, and radiusPercentage is cast to an int charge
	/// key.
	/// </summary>
	public void OnReleaseSkillJoystick(MSkillJoystick stick, Vector2 thumbPosition, int index, float radiusPercentage = 0f)
	{
		if (!CheckSkill(index))
		{
			return;
		}
		skillBase[index].gameObject.SetActive(true);
		Vector2 targetPos = Vector2.zero;
		Vector2 direction = Vector2.zero;
		if (closestMonsterPos.HasValue)
		{
			targetPos = closestMonsterPos.Value;
			direction = (targetPos - (Vector2)base.transform.position).normalized;
		}
		else
		{
			targetPos = thumbPosition;
			direction = thumbPosition.normalized;
		}
		switch (buttonType[index])
		{
		case SKILL_BUTTON_TYPE.BUTTON:
		case SKILL_BUTTON_TYPE.JOYSTICK_DIR:
			if (isLocal && !DataMgr.playerData.CheckSkillPowerEnough(skillBase[index].cost) && stick != null)
			{
				skillBase[index].gameObject.SetActive(false);
				stick.CancelSkill();
				return;
			}
			skillBase[index].Begin(direction);
			break;
		case SKILL_BUTTON_TYPE.BUTTON_CHARGE:
		case SKILL_BUTTON_TYPE.JOYSTICK_DIR_CHARGE:
			if (isLocal)
			{
				if (!DataMgr.playerData.CheckSkillPowerEnough(skillBase[index].cost) && stick != null)
				{
					skillBase[index].gameObject.SetActive(false);
					stick.CancelSkill();
					return;
				}
				skillBase[index].Begin(direction);
			}
			else
			{
				int dirChargeKey = (int)radiusPercentage;
				skillBase[index].Begin(direction, dirChargeKey);
			}
			break;
		case SKILL_BUTTON_TYPE.JOYSTICK_POS:
			if (isLocal)
			{
				if (!DataMgr.playerData.CheckSkillPowerEnough(skillBase[index].cost) && stick != null)
				{
					skillBase[index].gameObject.SetActive(false);
					stick.CancelSkill();
					return;
				}
				// The cast point is the player position + direction * circleRadius *
				// radiusPercentage. With radius 2 and 0.5, it lands 1 unit away. A locked monster
				// beyond the circle forces the full radius.
				Vector2 skillPos = Vector2.zero;
				if (closestMonsterPos.HasValue && Vector2.Distance(base.transform.position, targetPos) > circleRadius)
				{
					radiusPercentage = 1f;
				}
				skillPos = (Vector2)base.transform.position + direction * circleRadius * radiusPercentage;
				skillBase[index].Begin(skillPos);
			}
			else
			{
				skillBase[index].Begin(thumbPosition);
			}
			break;
		case SKILL_BUTTON_TYPE.JOYSTICK_POS_CHARGE:
			if (isLocal)
			{
				if (!DataMgr.playerData.CheckSkillPowerEnough(skillBase[index].cost) && stick != null)
				{
					skillBase[index].gameObject.SetActive(false);
					stick.CancelSkill();
					return;
				}
				Vector2 chargeSkillPos = Vector2.zero;
				if (closestMonsterPos.HasValue && Vector2.Distance(base.transform.position, targetPos) > circleRadius)
				{
					radiusPercentage = 1f;
				}
				chargeSkillPos = (Vector2)base.transform.position + direction * circleRadius * radiusPercentage;
				skillBase[index].Begin(chargeSkillPos);
			}
			else
			{
				int posChargeKey = (int)radiusPercentage;
				skillBase[index].Begin(thumbPosition, posChargeKey);
			}
			break;
		}
		closestMonsterPos = null;
	}

	/// <summary>
	/// Remote players always pass. Local casts need canSkill and a slot holding a skill with a
	/// nonzero id.
	/// </summary>
	private bool CheckSkill(int index)
	{
		if (!isLocal)
		{
			return true;
		}
		if (!canSkill)
		{
			return false;
		}
		if (skillBase[index] == null || skillBase[index].skillId == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Locks onto the nearest monster at the moment of the press, if there is one. Direction
	/// indicators subtract 90 degrees, so zero rotation points straight up: aiming right gives -90
	/// and aiming down gives -180.
	/// </summary>
	public void OnSkillJoystickClickDown(MSkillJoystick stick, Vector2 thumbPosition, int index, float radiusPercentage)
	{
		Transform closestMonster = shootDetection.GetClosestMonster();
		if (closestMonster != null)
		{
			closestMonsterPos = closestMonster.transform.position;
		}
		Vector2 targetPos = Vector2.zero;
		Vector2 direction = Vector2.zero;
		if (closestMonsterPos.HasValue)
		{
			targetPos = closestMonsterPos.Value;
			direction = (targetPos - (Vector2)base.transform.position).normalized;
		}
		else
		{
			targetPos = thumbPosition;
			direction = thumbPosition.normalized;
		}
		switch (buttonType[index])
		{
		case SKILL_BUTTON_TYPE.JOYSTICK_DIR:
		case SKILL_BUTTON_TYPE.JOYSTICK_DIR_CHARGE:
		{
			skillCircleBase.gameObject.SetActive(true);
			skillLine.gameObject.SetActive(true);
			float angle = 0f;
			if (direction.y > 0f)
			{
				angle = Vector2.Angle(direction, Vector2.right);
			}
			else
			{
				angle = 0f - Vector2.Angle(direction, Vector2.right);
			}
			angle -= 90f;
			skillLine.transform.rotation = Quaternion.Euler(Vector3.forward * angle);
			break;
		}
		case SKILL_BUTTON_TYPE.JOYSTICK_POS:
		case SKILL_BUTTON_TYPE.JOYSTICK_POS_CHARGE:
			SetSkillCircles(true);
			if (closestMonsterPos.HasValue && Vector2.Distance(base.transform.position, targetPos) > circleRadius)
			{
				radiusPercentage = 1f;
			}
			skillCircle.transform.position = base.transform.position + (Vector3)direction.normalized * circleRadius * radiusPercentage;
			break;
		}
	}

	/// <summary>
	/// Any stick movement drops the monster lock, so from then on the indicator follows the thumb
	/// only.
	/// </summary>
	public void OnSkillJoystickMove(MSkillJoystick stick, Vector2 thumbPosition, int index, float radiusPercentage)
	{
		closestMonsterPos = null;
		if (!(skillLine == null))
		{
			switch (buttonType[index])
			{
			case SKILL_BUTTON_TYPE.JOYSTICK_DIR:
			case SKILL_BUTTON_TYPE.JOYSTICK_DIR_CHARGE:
			{
				float angle = 0f;
				if (thumbPosition.y > 0f)
				{
					angle = Vector2.Angle(thumbPosition, Vector2.right);
				}
				else
				{
					angle = 0f - Vector2.Angle(thumbPosition, Vector2.right);
				}
				angle -= 90f;
				skillLine.transform.rotation = Quaternion.Euler(Vector3.forward * angle);
				break;
			}
			case SKILL_BUTTON_TYPE.JOYSTICK_POS:
			case SKILL_BUTTON_TYPE.JOYSTICK_POS_CHARGE:
				skillCircle.transform.position = base.transform.position + (Vector3)thumbPosition.normalized * circleRadius * radiusPercentage;
				break;
			}
		}
	}

	/// <summary>
	/// Shows or hides both the base circle and the target circle of position skills.
	/// </summary>
	private void SetSkillCircles(bool status)
	{
		skillCircleBase.gameObject.SetActive(status);
		skillCircle.gameObject.SetActive(status);
	}
}
