/*
 * Handles tap and hold-to-charge skill buttons. AttachAllEvents wires press and release only for
 * BUTTON and BUTTON_CHARGE types. A release sets the skill going through the local player's
 * OnSkillBtnBeginSkill and, unless the skill was cancelled meanwhile, raises ActiveSkillCD with
 * the skill's cooldown. Charge buttons raise the start charge event on press and the end charge
 * event on release, and show the cancel area in between. Separate event handlers grey the button
 * when power is below the skill cost or while the skill UI is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class SkillButton : MButton, IPointerExitHandler{
    public int buttonID;
    public int index;
    public SKILL_BUTTON_TYPE buttonType;
    public SKILL_STATE skillState;
    public GameObject cancelObject;
    public SkillCDController CDController;
    public Image buttonImage;


    void Start() {
        RegisterEvent(EventID.SkillGaugeChanged, OnLevelChanged);
        RegisterEvent(EventID.SkillUiDisable, OnSkillUiDisable);
        RegisterEvent(EventID.SkillUiEnable, OnSkillEnable);
        RegisterEvent(EventID.SkillPowerUpdate, OnSkillPowerChanged);
    }

    public void OnPointerExit(PointerEventData eventData) {

    }

    /// <summary>
    /// Other button types get no press or release handlers here.
    /// </summary>
    public override void AttachAllEvents() {
        switch (buttonType) {
            case SKILL_BUTTON_TYPE.BUTTON:
            case SKILL_BUTTON_TYPE.BUTTON_CHARGE:
                onClickDown += OnDown;
                onClickUp += OnUp;
                break;
            default:
                break;
        }
    }

    public void CancelSkill() {
        skillState = SKILL_STATE.CANCEL;
    }

    public void ActiveSkill() {
        skillState = SKILL_STATE.ACTIVE;
    }

    void BeginSkill() {
        BeginSkill(null);
    }

    /// <summary>
    /// Only an ACTIVE state reaches the player, so a button already set to CANCEL does nothing.
    /// </summary>
    void BeginSkill(GameObject go) {
        //普通技能
        if (skillState == SKILL_STATE.ACTIVE) {
            MPlayerManager.instance.localPlayer.OnSkillBtnBeginSkill(this, index);
        }
    }

    //技能能量消耗UI
    private void OnSkillPowerChanged(params object[] args) {
        if (!gameObject.activeSelf) {
            return;
        }
        // Example: power 2 against a cost of 4 turns it grey; 4 or more turns it white. The cost
        // comes from skillBase at this button's index.
        int power = (int)args[0];
        int cost = MPlayerManager.instance.localPlayer.skillBase[index].cost;

        if (power >= cost) {
            buttonImage.color = Color.white;
        }
        else if (power < cost) {
            buttonImage.color = Color.gray;
        }
    }


    #region 时间事件分发
    /// <summary>
    /// Only charge buttons act on press: they become ACTIVE, show the cancel area and start
    /// charging.
    /// </summary>
    void OnDown() {
        switch (buttonType) {
            case SKILL_BUTTON_TYPE.BUTTON_CHARGE:
                skillState = SKILL_STATE.ACTIVE;
                cancelObject.SetActive(true);
                EventManager.CallEvent(EventID.SkillStartCharge, buttonID);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// For a plain button the state is set to ACTIVE just before BeginSkill, so a CancelSkill call
    /// made during BeginSkill is the only way to skip the cooldown.
    /// </summary>
    void OnUp(GameObject go) {
        switch (buttonType) {
            case SKILL_BUTTON_TYPE.BUTTON:
                skillState = SKILL_STATE.ACTIVE;
                BeginSkill();
                if (skillState == SKILL_STATE.CANCEL) {
                    skillState = SKILL_STATE.NONE;
                } else {
                    float time = MPlayerManager.instance.localPlayer.skillBase[index].GetCDTimeSeconds();
                    EventManager.CallEvent(EventID.ActiveSkillCD, buttonID, time);

                    skillState = SKILL_STATE.NONE;
                }

                break;
            case SKILL_BUTTON_TYPE.BUTTON_CHARGE:
                // The charge ends even when the skill was cancelled, and the skill fires and the
                // cooldown starts only if the state is still ACTIVE.
                EventManager.CallEvent(EventID.SkillEndCharge, buttonID);
                BeginSkill();
                if (skillState == SKILL_STATE.ACTIVE) {
                    float time = MPlayerManager.instance.localPlayer.skillBase[index].GetCDTimeSeconds();
                    EventManager.CallEvent(EventID.ActiveSkillCD, buttonID, time);
                }

                skillState = SKILL_STATE.NONE;

                cancelObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    #endregion

    #region 事件接收
    /// <summary>
    /// OnLevelChanged 事件接收
    /// </summary>
    void OnLevelChanged(params object[] args) {
        var level = (int)args[0];
        // args[0] is compared with buttonID, so each button reacts only to its own entries.
        if (buttonID != level) {
            return;
        }

        var mbackpack = (int)args[1];
    }

    /// <summary>
    /// Returns early while inactive so no coroutine is started on it. Otherwise the button greys
    /// out and ignores touches until SkillUiEnable runs after args[0] seconds.
    /// </summary>
    void OnSkillUiDisable(params object[] args) {
        if (!gameObject.activeSelf) {
            return;
        }
        float time = (float)args[0];
        var image = GetComponent<Image>();
        image.color = Color.gray;
        image.raycastTarget = false;
        StartCoroutine(SkillUiEnable(time));
    }

    IEnumerator SkillUiEnable(float time) {
        yield return new WaitForSeconds(time);
        var image = GetComponent<Image>();
        image.color = Color.white;
        image.raycastTarget = true;
    }

    void OnSkillEnable(params object[] args) {
        if (!gameObject.activeSelf) {
            return;
        }
        var image = GetComponent<Image>();
        image.color = Color.white;
        image.raycastTarget = true;
    }
    #endregion
}
