/*
 * Drives a drag-to-aim skill button. A press shows the cancel area and the thumb, and reports the
 * thumb offset to subscribers. Each drag moves the thumb and reports the offset again. Release
 * fires onRelease only if the skill is still active, then starts the cooldown through
 * ActiveSkillCD and resets everything. skillState runs from NONE to ACTIVE on press, may be set to
 * CANCEL by CancelSkill during the gesture, and always returns to NONE on release or on OnReSet.
 * Charge-type buttons also raise the start and end charge events.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MSkillJoystick : MMonoBehaviour, IPointerEnterHandler, IDragHandler, IBeginDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {

	public delegate void OnClickDown(MSkillJoystick stick, Vector2 v, int index, float per=0f);
	public delegate void OnClickUp(MSkillJoystick stick, Vector2 v, int index, float per = 0f);
	public delegate void OnMove(MSkillJoystick stick, Vector2 v, int index, float per = 0f);
	public delegate void OnReset(MSkillJoystick stick, int index);

	public int buttonID;
	public int index;
	public SKILL_BUTTON_TYPE buttonType;
	public RectTransform thumb;
	/// <summary>
	/// Largest thumb offset in pixels. It is fixed once in Start from the button width.
	/// </summary>
	private float radius;
	private Vector2 thumbPosition;
	/// <summary>
	/// Thumb offset as a fraction of radius, from 0 to 1.
	/// </summary>
	private float radiusPercentage;
	private RectTransform cachedRectTransform;
	public GameObject cancelObject;
	public  bool isCanceling = false;
	public SKILL_STATE skillState;

	public Image buttonImage;
	public Image thumbImage;
	public Image drapImage;

	public event OnClickDown onClickDown;
	public event OnClickUp onRelease;
	public event OnMove onMove;
	public event OnReset onReset;

	void Start(){
		cachedRectTransform = transform as RectTransform;

		if (thumb == null) {
			// Falls back to a child named "thumb" when none is assigned in the inspector.
			thumb = transform.Find ("thumb").GetComponent<RectTransform> ();
		}

		//取消技能UI初始设置
		cancelObject.SetActive (false);
		drapImage.enabled = false;
		thumbImage.color = Color.blue;
		thumbImage.gameObject.SetActive (false);
		radius = GetRadius ();

		RegisterEvent(EventID.SkillGaugeChanged, OnLevelChanged);
		RegisterEvent(EventID.SkillUiDisable, OnSkillUiDisable);
		RegisterEvent(EventID.SkillUiEnable, OnSkillEnable);
		RegisterEvent(EventID.SkillPowerUpdate, OnSkillPowerChanged);
	}

	/// <summary>
	/// Subscribes the local player's four handlers. Each call adds another subscription, so calls
	/// should be paired with DisattachAllEvents.
	/// </summary>
	public void AttachAllEvents(){
		onMove += MPlayerManager.instance.localPlayer.OnSkillJoystickMove;
		onRelease += MPlayerManager.instance.localPlayer.OnReleaseSkillJoystick;
		onClickDown += MPlayerManager.instance.localPlayer.OnSkillJoystickClickDown;
		onReset += MPlayerManager.instance.localPlayer.OnResetSkillJoystick;
	}

	/// <summary>
	/// Removes every subscriber, not only the local player's. GetInvocationList returns a separate
	/// array, so removing entries inside the loop is allowed.
	/// </summary>
	public void DisattachAllEvents(){
		if (onClickDown != null) {
			foreach (var del in onClickDown.GetInvocationList()) {
				onClickDown -= (OnClickDown)del;
			}
		}

		if (onRelease != null) {
			foreach (var del in onRelease.GetInvocationList()) {
				onRelease -= (OnClickUp)del;
			}
		}

		if (onMove != null) {
			foreach (var del in onMove.GetInvocationList()) {
				onMove -= (OnMove)del;
			}
		}
		if (onReset != null) {
			foreach (var del in onReset.GetInvocationList()) {
				onReset -= (OnReset)del;
			}
		}
	}

    public void CancelSkill() {
        skillState = SKILL_STATE.CANCEL;
    }

    public void ActiveSkill() {
        skillState = SKILL_STATE.ACTIVE;
    }

    public void OnPointerEnter(PointerEventData data) {
    }

    public void OnPointerDown(PointerEventData data) {
        //触发取消技能UI
        cancelObject.SetActive(true);
        thumbImage.gameObject.SetActive(true);
        drapImage.enabled = true;
		Refresh (data);
		// Subscribers run before the state check below, so a CancelSkill call made inside
		// onClickDown keeps the press from becoming ACTIVE and from starting a charge.
		if (onClickDown != null) {
			onClickDown (this, thumbPosition, index, radiusPercentage);
		}

		if (skillState == SKILL_STATE.CANCEL)
			return;

        //摇杆技能
        skillState = SKILL_STATE.ACTIVE;

        switch (buttonType) {
			case SKILL_BUTTON_TYPE.JOYSTICK_DIR_CHARGE:
			case SKILL_BUTTON_TYPE.JOYSTICK_POS_CHARGE:
				EventManager.CallEvent (EventID.SkillStartCharge, buttonID);
				break;
			default:
				break;
		}
    }

    public void OnBeginDrag(PointerEventData data) {
    }

	public void OnPointerClick(PointerEventData data) {
		switch (buttonType) {
		case SKILL_BUTTON_TYPE.JOYSTICK_DIR_CHARGE:
		case SKILL_BUTTON_TYPE.JOYSTICK_POS_CHARGE:
			EventManager.CallEvent (EventID.SkillClickCharge, buttonID);
			break;
		default:
			break;
		}
    }

    public void OnDrag(PointerEventData data) {
		Refresh (data);
		thumb.anchoredPosition = thumbPosition;
		if (onMove != null) {
			onMove (this, thumbPosition, index, radiusPercentage);
		}
    }

    public void OnPointerUp(PointerEventData data){
		//取消技能UI
		thumbImage.gameObject.SetActive(false);
		drapImage.enabled = false;

		// A cancelled gesture still resets the aim and ends any charge, but it neither releases
		// the skill nor starts a cooldown.
		if (onRelease != null && skillState == SKILL_STATE.ACTIVE) {
			onRelease (this, thumbPosition, index, radiusPercentage);
		}
		if (onReset != null) {
			onReset (this, index);
		}
		thumbPosition = Vector2.zero;
		thumb.anchoredPosition = Vector2.zero;

		if (skillState == SKILL_STATE.ACTIVE) {
			// The cooldown length comes from the skill at this button's index in the local
			// player's skillBase.
			float time = MPlayerManager.instance.localPlayer.skillBase [index].GetCDTimeSeconds ();
			EventManager.CallEvent (EventID.ActiveSkillCD, buttonID, time);
		}

		skillState = SKILL_STATE.NONE;
		//取消技能UI
		cancelObject.SetActive(false);

		switch (buttonType) {
		case SKILL_BUTTON_TYPE.JOYSTICK_DIR_CHARGE:
		case SKILL_BUTTON_TYPE.JOYSTICK_POS_CHARGE:
			EventManager.CallEvent (EventID.SkillEndCharge, buttonID);
			break;
		default:
			break;
		}
	}

    /// <summary>
    /// 外部重置，不计算CD
    /// </summary>
    public void OnReSet() {
        //取消技能UI
        thumbImage.gameObject.SetActive(false);
        drapImage.enabled = false;

        if (onReset != null) {
            onReset(this, index);
        }
        thumbPosition = Vector2.zero;
        thumb.anchoredPosition = Vector2.zero;
        skillState = SKILL_STATE.NONE;
        //取消技能UI
        cancelObject.SetActive(false);
    }

	/// <summary>
	/// Example: a width of 100 gives a radius of 80.
	/// </summary>
	public float GetRadius(){
		float radius = cachedRectTransform.sizeDelta.x * 0.8f;
		return radius;
	}

	/// <summary>
	/// The offset is measured from where the press began, not from the button centre. With a radius
	/// of 80, a 40-pixel drag gives 0.5, and a 200-pixel drag is cut to 80 along the same direction
	/// with a percentage of 1.
	/// </summary>
	private void Refresh(PointerEventData data) {
		thumbPosition = data.position - data.pressPosition;
		if (thumbPosition.magnitude > radius) {
			thumbPosition = thumbPosition.normalized * radius;

			radiusPercentage = 1;
		} else {
			radiusPercentage = thumbPosition.magnitude / radius;
		}
		
	}

	#region 事件接收
	/// <summary>
	/// OnLevelChanged 事件接收
	/// </summary>
	void OnLevelChanged(params object[] args) {
		var level = (int)args[0];
    }

    /// <summary>
    /// Returns early while inactive, so no coroutine is started on an inactive object. The button
    /// and thumb turn grey and ignore raycasts until SkillUiEnable runs after args[0] seconds.
    /// </summary>
    void OnSkillUiDisable(params object[] args) {
        if (!gameObject.activeSelf) {
            return;
        }
        float time = (float)args[0];
        var image = GetComponent<Image>();
        image.color = Color.gray;
        image.raycastTarget = false;
        thumb.GetComponent<Image>().color = Color.gray;
        if (gameObject.activeSelf) { 
            StartCoroutine(SkillUiEnable(time));
        }
    }

    IEnumerator SkillUiEnable(float time) {
        yield return new WaitForSeconds(time);
        var image = GetComponent<Image>();
        
        image.color = Color.white;
        image.raycastTarget = true;
        thumb.GetComponent<Image>().color = Color.white;
    }
    private void OnSkillEnable(params object[] args) {
        if (!gameObject.activeSelf) {
            return;
        }
        var image = GetComponent<Image>();
        image.color = Color.white;
        image.raycastTarget = true;
    }
    /// <summary>
    /// Example: power 3 against a cost of 5 turns the button grey and the thumb dark; power 5 or
    /// more restores white. args[0] must be a boxed int.
    /// </summary>
    private void OnSkillPowerChanged(params object[] args) {
        if (!gameObject.activeSelf) {
            return;
        }
        int power = (int)args[0];
        int cost = MPlayerManager.instance.localPlayer.skillBase[index].cost;

        if (power >= cost) {
            buttonImage.color = Color.white;
            thumbImage.color = new Color(1, 1, 1, 0.75f);
        }
        else if (power < cost) {
            buttonImage.color = Color.gray;
            thumbImage.color = new Color(0.3f, 0.3f, 0.3f, 0.75f);
        }
    }
    #endregion

    void ChangeThisColor() {

    }
}
