/*
 * Runs the post-battle level-up screen. OnOpen takes the level and experience from before and
 * after the battle, fills the level number, the stat gains and any dungeon the new level unlocks,
 * and starts a chain of slider tweens. When the chain ends, OnExpAnimDone triggers the animator,
 * whose end callbacks move state from PlayingAnimation to Idle. A background click skips to the
 * final slider and animator state, or, once Idle, stores the new values as the next baseline,
 * closes the window and lets the player move again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpWindow: UIWindowBase
{
    /// <summary>
    /// PlayingAnimation from OnOpen until an animation end callback sets Idle; OnBgClick decides
    /// what a click does from this value.
    /// </summary>
    public WindowState state;

    public MButton btnBg;

    public Transform picNumberRoot;
    public GameObject picNumberPrefab;

    /// <summary>
    /// Created in Awake from picNumberPrefab under picNumberRoot, so it exists before OnOpen uses
    /// it.
    /// </summary>
    [ReadOnly]
    public PicNumber picNumber;

    public Slider expSlider;

    public LevelUpInfo leveUpInfo;

    public Text txtUnlockDungeon;
    public Image dungeonIcon;

    public Animator animator;

    /// <summary>
    /// Set in OnOpen when the new level crosses a dungeon's required player level. It picks which
    /// animator branch and which end callback finish the window.
    /// </summary>
    private bool unlockDungeon = false;

    public int[] expMaxArray = new int[] { 0, 100, 150, 200 };

    private int lvBeforeBattle;

    private int lv;

    private int expBeforeBattle;

    private int exp;

    private void Awake()
    {
        animator = GetComponent<Animator>();

        GameObject go = GameObject.Instantiate(picNumberPrefab, picNumberRoot);
        picNumber = go.GetComponent<PicNumber>();
    }

    private void Start()
    {
        btnBg.needScaleDown = false;
        btnBg.onClickUp += OnBgClick;
    }

    /// <summary>
    /// objs must hold four ints in this order: level before battle, current level, experience
    /// before, current experience. Anything else fails the casts.
    /// </summary>
    public override void OnOpen(object[] objs)
    {
        lvBeforeBattle = (int)objs[0];
        lv = (int)objs[1];
        expBeforeBattle = (int)objs[2];
        exp = (int)objs[3];

        this.state = WindowState.PlayingAnimation;

        // Movement stays disabled until the Idle click in OnBgClick enables it again.
        MPlayerManager.instance.localPlayer.DisableMoving();

        picNumber.SetData(lv, false);

        leveUpInfo.SetData(lvBeforeBattle, lv);

        List<int> levelIndexs = MConfig.Config.level.dic.Keys.ToList<int>();

        unlockDungeon = false;

        int unlockDungeonID = 0;

        // A dungeon unlocks when lvBeforeBattle < player_level <= lv. Going from 4 to 6 unlocks
        // one needing 5 or 6, but not one needing 4. If several match, the last one met in key
        // order is the one shown.
        foreach(int levelID in levelIndexs)
        {
            int playerLevel = MConfig.Config.level[levelID].player_level;

            if(lvBeforeBattle < playerLevel && lv >= playerLevel)
            {
                unlockDungeon = true;
                unlockDungeonID = levelID;
            }
        }

        if (unlockDungeon)
        {
            string dungeonName = Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.level[unlockDungeonID].name_id);

            // Text id 2200 is formatted with the dungeon id and its localized name.
            txtUnlockDungeon.text = Singleton<LanguageHelper>.Instance.GetText(2200, unlockDungeonID, dungeonName);

            Sprite icon = ResourceManager.LoadPngFromBundle("dungeon", unlockDungeonID) as Sprite;

            dungeonIcon.sprite = icon;
        }

        this.ShowExpAnimation(lvBeforeBattle, lv, expBeforeBattle, exp, OnExpAnimDone);
    }

    /// <summary>
    /// Tweens the slider over one second per stage, and each stage starts from the previous stage's
    /// complete callback so they run in order. Stage one fills from prevExp to prevLv's cap. If
    /// more than one level was gained, a 0-to-1 tween loops once per fully passed level: prevLv 2
    /// and lv 5 gives 2 loops, for levels 3 and 4. The last stage fills from 0 to exp against lv's
    /// cap, then calls onAnimDone.
    /// </summary>
    private void ShowExpAnimation(int prevLv, int lv, int prevExp, int exp, Action onAnimDone)
    {
        //level up 超出一级 
        if (lv - prevLv > 1)
        {
            int _loopCount = lv - prevLv - 1;

            LeanTween.value(prevExp, MConfig.Config.exp[prevLv].exp, 1.0f)
                .setOnStart(
                    () =>
                    {
                        expSlider.minValue = 0;
                        expSlider.maxValue = MConfig.Config.exp[prevLv].exp;
                        expSlider.value = prevExp;
                    })
                .setOnUpdate(
                    (float expCurrent) =>
                    {
                        expSlider.value = expCurrent;
                    })
                .setOnComplete(
                    () =>
                    {
                        LeanTween.value(0, 1, 1.0f)
                            .setOnStart(
                                 () =>
                                 {
                                     expSlider.minValue = 0;
                                     // Passed levels are shown as a plain full bar, so this stage
                                     // uses a 0-to-1 range instead of a level's cap.
                                     expSlider.maxValue = 1;
                                     expSlider.value = 0;
                                 })
                            .setLoopCount(_loopCount)
                            .setOnUpdate(
                            (float expCurrent) =>
                            {
                                expSlider.value = expCurrent;
                            })
                            .setOnComplete(
                                () =>
                                {
                                    LeanTween.value(0, exp, 1.0f)
                                        .setOnStart(
                                            () =>
                                            {
                                                expSlider.minValue = 0;
                                                expSlider.maxValue = MConfig.Config.exp[lv].exp;
                                            })
                                        .setOnUpdate(
                                            (float expCurrent) =>
                                            {
                                                expSlider.value = expCurrent;
                                            })
                                        .setOnComplete(onAnimDone);
                                }
                            );
                    }
                );
        }
        else
        {
            LeanTween.value(prevExp, MConfig.Config.exp[prevLv].exp, 1.0f)
                .setOnStart(
                    () =>
                    {
                        expSlider.minValue = 0;
                        expSlider.maxValue = MConfig.Config.exp[prevLv].exp;
                        expSlider.value = prevExp;
                    })
                .setOnUpdate(
                (float expCurrent) =>
                {
                    expSlider.value = expCurrent;
                })
                .setOnComplete(
                    () =>
                    {
                        LeanTween.value(0, exp, 1.0f)
                                .setOnStart(
                                    () =>
                                    {
                                        expSlider.minValue = 0;
                                        expSlider.maxValue = MConfig.Config.exp[lv].exp;

                                        expSlider.value = 0;
                                    })
                                .setOnUpdate(
                                    (float expCurrent) =>
                                    {
                                        expSlider.value = expCurrent;
                                    })
                                .setOnComplete(onAnimDone);
                    });
        }
    }

    private void OnExpAnimDone()
    {
        // Resetting first drops any pending show trigger before it is set again. unlock_dungeon
        // tells the animator which branch to take.
        animator.ResetTrigger("show");
        animator.SetTrigger("show");
        animator.SetBool("unlock_dungeon", unlockDungeon);
    }

    /// <summary>
    /// While a dungeon unlock is pending, this end does not finish the window; only
    /// OnAnimationEndUnlockDungeon then sets Idle.
    /// </summary>
    public void OnAnimationEnd()
    {
        if (unlockDungeon)
        {
            return;
        }

        this.state = WindowState.Idle;
    }

    public void OnAnimationEndUnlockDungeon()
    {
        this.state = WindowState.Idle;
    }

    private void OnBgClick(GameObject go)
    {
        switch (state)
        {
            case WindowState.PlayingAnimation:

                // Stopping the tweens keeps their later stages and onAnimDone from running. The
                // slider is then set straight to its final value, and the matching skip trigger
                // advances the animator.
                LeanTween.cancelAll();
                LeanTween.cancel(expSlider.gameObject);

                expSlider.minValue = 0;
                expSlider.maxValue = MConfig.Config.exp[lv].exp;
                expSlider.value = exp;

                if (unlockDungeon)
                {
                    animator.SetTrigger("skip_unlock_dungeon");
                }
                else
                {
                    animator.SetTrigger("skip");
                }
                break;
            case WindowState.Idle:
                // Saving the current level and experience as the before-battle values makes the
                // next level-up screen start from here.
                DataMgr.playerData.lvBeforeBattle = DataMgr.playerData.lv;
                DataMgr.playerData.expBeforeBattle = DataMgr.playerData.exp;
				UIMixedManager.CloseUIWindow(this, true);
                MPlayerManager.instance.localPlayer.EnableMoving();
                break;
        }
    }
}
