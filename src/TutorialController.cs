/*
 * Runs the tutorial hints. In a normal room it waits for the dungeon to be generated, drops the
 * player in with a tween sequence and then opens the hint window. Entering trigger zones, the
 * first monster death, the first pickup, opening the bag, clicking an item, equipping and closing
 * the bag each show or hide a hint. A boss room opens the window at once and adds a weapon-equip
 * step. Most handlers unregister themselves, so each hint fires once. On destroy it saves a
 * PlayerPrefs flag under the local player's key.
 */
using UnityEngine;

public class TutorialController : MMonoBehaviour
{
    public AnimationCurve playerEnterCurve;
    public AnimationCurve playerShakeCurve;
    public float enterTime = 1;
    public float shakeTime = 0.5f;
    public GameObject room1;
    public GameObject room2;
    public GameObject circle;
    public bool isBossRoom;

    MCamera ca;
    Player localPlayer;
    Vector3 initialPosition;
    TutorialWindow tutorialWindow;
    void Awake() {
        // Both singletons must already be set up when this Awake runs.
        ca = MCamera.instance;
        localPlayer = MPlayerManager.instance.localPlayer;
        // Both room types listen for pickup, equip update, bag open, item click and bag close.
        // Only normal rooms also wait for dungeon generation and monster death, and only boss
        // rooms listen for TutorialEquipWeapon.
        if (!isBossRoom)
        {
            RegisterMsg(ProtoID.MSG_PICK, OnPickEquip);
            RegisterMsg(ProtoID.MSG_EQUIP_UPDATE, OnEquipItem);
            RegisterEvent(EventID.TutorialBagOpen, OnBagOpen);
            RegisterEvent(EventID.TutorialItemClick, OnItemClick);
            RegisterEvent(EventID.TutorialBagClose, OnBagClose);
            MMonsterManager.instance.onMonsterDead += OnMonsterDead;
            RegisterEvent(EventID.StaticDungeonGenerated, OnStaticDungeonGenerated);
        }
        else
        {
            RegisterMsg(ProtoID.MSG_PICK, OnPickEquip);
            RegisterMsg(ProtoID.MSG_EQUIP_UPDATE, OnEquipItem);
            RegisterEvent(EventID.TutorialBagOpen, OnBagOpen);
            RegisterEvent(EventID.TutorialItemClick, OnItemClick);
            RegisterEvent(EventID.TutorialBagClose, OnBagClose);
            RegisterEvent(EventID.TutorialEquipWeapon, OnEquipWeapon);
            // Boss rooms skip the entry animation, so the hint window is needed right away.
            tutorialWindow = UIMixedManager.OpenUIWindow<TutorialWindow>();

            //装备武器，提示可以换武器
        }
    }

    void OnStaticDungeonGenerated(params object[] param)
    {
        // The room references are fetched again from the generated children, replacing anything
        // set in the inspector.
        room1 = transform.FindInChildren("room1").gameObject;
        room2 = transform.FindInChildren("room2").gameObject;
        circle = transform.FindInChildren("circle").gameObject;
        // Both rooms stay hidden until the entry animation ends.
        room1.gameObject.SetActive(false);
        room2.gameObject.SetActive(false);
        ca.Focus(localPlayer.transform.position);
        // The position is saved before the lift so the drop can tween back to it; a player at
        // (0,0,0) starts the fall at (0,3,0).
        initialPosition = localPlayer.transform.position;
        localPlayer.InitWeaponAndSkillPower();
        localPlayer.DisableMoving();
        MPlayerManager.instance.localPlayer.ShowAll();
        localPlayer.transform.position = localPlayer.transform.position + Vector3.up * 3;
        Delay(1, () =>
        {
            BeginPlayerAnimation();
        });
    }

    // 点亮主角动效
    void BeginPlayerAnimation()
    {
        // 隐藏主角UI
        localPlayer.HideUI();
        // 设置玩家方向
        localPlayer.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
        // 下落
        LeanTween.moveY(localPlayer.gameObject, initialPosition.y, enterTime).setEase(playerEnterCurve).setOnComplete(() =>
        {
            // The three tweens run in sequence: the fall on y over enterTime, a 1-second move to
            // the point the player already occupies, and the shake over shakeTime. Control is
            // given back only after the last one.
            LeanTween.move(localPlayer.gameObject, initialPosition, 1f).setOnComplete(() =>
            {
                LeanTween.move(localPlayer.gameObject, initialPosition, shakeTime).setEase(playerShakeCurve).setOnComplete(() =>
                {
                    localPlayer.transform.rotation = Quaternion.identity;
                    localPlayer.ShowUI();
                    localPlayer.EnableMoving();
                    ca.CancelFocus();
                    //一开始显示
                    tutorialWindow = UIMixedManager.OpenUIWindow<TutorialWindow>();
                    tutorialWindow.ShowMove();
                    room1.gameObject.SetActive(true);
                    room2.gameObject.SetActive(true);
                    Delay(4, () => { tutorialWindow.HideMove(); });
                });
            });
        });
    }

    void OnMonsterDead()
    {
        // Unsubscribing makes only the first monster death show the pick-HP hint.
        MMonsterManager.instance.onMonsterDead -= OnMonsterDead;
        tutorialWindow.HideAttack();
        tutorialWindow.ShowPickHp();
        Delay(4, () =>
        {
            tutorialWindow.HidePickHp();
        });

    }

    void OnPickEquip(object proto)
    {
        RemoveMsg(ProtoID.MSG_PICK, OnPickEquip);
        tutorialWindow.HideTreasureBox();
        tutorialWindow.ShowBag();
        Delay(4, () =>
        {
            tutorialWindow.HideBag();
        });

    }

    void OnBagOpen(params object[] param)
    {
        // param[0] is the bag location of the opened item. Boss rooms move the click hint onto
        // that slot, and 0 leaves it where it is.
        int location = (int)param[0];
        tutorialWindow.HideBag();
        RemoveEvent(EventID.TutorialBagOpen, OnBagOpen);
        Delay(0.5f, () =>
        {
            tutorialWindow.HideBag();
            if (isBossRoom)
            {
                tutorialWindow.ShowClickItem(location);
            }
            else
            {
                tutorialWindow.ShowClickItem();
            }
            Delay(4, () =>
            {
                tutorialWindow.HideClickItem();
            });
        });
    }

    void OnEquipItem(object proto)
    {
        // Which hint closes depends on the room type, and only the first equip update is handled.
        if (isBossRoom)
        {
            tutorialWindow.HideEquipWeapon();
        } else
        {
            tutorialWindow.HidePressEquip();
        }
        RemoveMsg(ProtoID.MSG_EQUIP_UPDATE, OnEquipItem);
    }

    void OnItemClick(params object[] param)
    {

        RemoveEvent(EventID.TutorialItemClick, OnItemClick);
        tutorialWindow.HideClickItem();
        Delay(0.5f, () =>
        {
            // The window is destroyed and reopened. Any pending delayed calls read the field when
            // they run, so they act on the new window.
            UIMixedManager.DestroyUI(tutorialWindow);
            tutorialWindow = UIMixedManager.OpenUIWindow<TutorialWindow>();
            tutorialWindow.ShowPressEquip();
            Delay(4, () =>
            {
                tutorialWindow.HidePressEquip();
            });
        });
    }

    void OnBagClose(params object[] param)
    {
        // Both branches unregister, so only the first bag close is handled.
        if (isBossRoom)
        {
            RemoveEvent(EventID.TutorialBagClose, OnBagClose);
            tutorialWindow.ShowChangeWeapon();
            Delay(4, () =>
            {
                tutorialWindow.HideChangeWeapon();
            });
        }
        else
        {
            RemoveEvent(EventID.TutorialBagClose, OnBagClose);
            tutorialWindow.HideClickItem();
            tutorialWindow.HidePressEquip();
        }
    }

    void OnEquipWeapon(params object[] param)
    {
        tutorialWindow.HidePressEquip();
        RemoveEvent(EventID.TutorialEquipWeapon, OnEquipWeapon);
        tutorialWindow.ShowEquipWeapon();
        Delay(4, () =>
        {
            tutorialWindow.HideEquipWeapon();
        });
    }

    /// <summary>
    /// The zone is chosen by the collider's y. Below 6 closes room1 and shows the attack hint; 6 to
    /// under 12 closes room2 and shows the treasure hint; above 20 with x below 0 shows the skill
    /// hint. For example, y 8 takes the second branch, and y 15 does nothing.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // 非boss关卡
        if (col.transform.position.y < 6)
        {
            // 关闭门
            room1.SetActive(false);
            tutorialWindow.ShowAttack();
            Delay(4, () =>
            {
                tutorialWindow.HideAttack();
            });
        }
        else if (col.transform.position.y < 12)
        {
            room2.SetActive(false);
            tutorialWindow.HidePickHp();
            tutorialWindow.HideAttack();
            tutorialWindow.ShowTreasureBox();
            Delay(4, () =>
            {
                tutorialWindow.HideTreasureBox();
            });
        }
        else if (col.transform.position.y > 20)
        {
            if (col.transform.position.x < 0)
            {
                // Dropping the monster-death handler here keeps a later kill from showing the
                // pick-HP hint.
                MMonsterManager.instance.onMonsterDead -= OnMonsterDead;
                circle.SetActive(false);
                tutorialWindow.ShowPressSkill();
                Delay(4, () =>
                {
                    tutorialWindow.HidePressSkill();
                });
            }
        }



    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The flag is keyed by the local player's key as a string and is written every time this
        // controller is destroyed.
        PlayerPrefs.SetInt(MPlayerManager.instance.localPlayer.key.ToString(), 1);
        RemoveAllEventAndMsg();
    }
}
