/*
 * Shows a per-button cooldown overlay and a countdown. The ActiveSkillCD and ResetSkillCD events
 * are global, and each controller acts only when args[0] equals its buttonID. ActiveCD shows the
 * overlay and runs a coroutine that counts down once per frame and hides it again at zero. A reset
 * event or a change of active scene stops the countdown and hides the overlay. OnDestroy removes
 * the global subscriptions so that no destroyed controller is called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkillCDController : MonoBehaviour {

    public Image bg;
    public Text timeText;

    /// <summary>
    /// Range only limits the inspector slider. ActiveCD overwrites the value with whatever args[1]
    /// holds.
    /// </summary>
    [Range(0,20)]
    public float CDSecondsMax = 5;
    public int buttonID;

    // Use this for initialization
    void Start() {
        bg.enabled = false;
        timeText.enabled = false;

        EventManager.RegisterEvent(EventID.ActiveSkillCD, ActiveCD);
        EventManager.RegisterEvent(EventID.ResetSkillCD, ResetSkillCD);
        SceneManager.activeSceneChanged += Reset;
    }

    private void OnDestroy() {
        EventManager.RemoveEvent(EventID.ActiveSkillCD, ActiveCD);
        EventManager.RemoveEvent(EventID.ResetSkillCD, ResetSkillCD);
        SceneManager.activeSceneChanged -= Reset;
    }

    public void Reset(Scene arg0, Scene arg1) {
        StopAllCoroutines();
        bg.enabled = false;
        timeText.enabled = false;
    }

    /// <summary>
    /// 重置技能CD, 复活倒计时时候停止技能CD计时
    /// </summary>
    public void ResetSkillCD(params object[] args) {
        int ActBtnId = (int)args[0];
        //停止技能Cd的自身协程，并且不显示技能Cd UI
        if (buttonID != ActBtnId) {
            return;
        }
        // Stops every coroutine on this component, which ends the countdown without waiting for
        // zero.
        StopAllCoroutines();
        bg.enabled = false;
        timeText.enabled = false;
    }


    //外部控制技能CD时间
    public void ActiveCD(params object[] args) {

        int ActBtnId = (int)args[0];
        if(buttonID != ActBtnId) {
            return;
        }
        // args[1] must be a boxed float holding seconds.
        CDSecondsMax = (float)args[1];
        bg.enabled = true;
        timeText.enabled = true;
        StartCoroutine(CDCoroutine(CDSecondsMax));
    }

    IEnumerator CDCoroutine(float timeMax) {
        float _timeCount = timeMax;
        int _countDown = Mathf.FloorToInt(_timeCount);

        // WaitUntil checks the lambda once per frame. Example with 5 s: after 0.3 s the time left
        // is 4.7 and "5" is shown. The label counts down through 1, and once the time left is zero
        // or below, the ceiling is 0, so the overlay hides and the wait ends.
        yield return new WaitUntil(() => {
            _timeCount -= Time.deltaTime;
            _countDown = Mathf.CeilToInt(_timeCount);
            timeText.text = string.Format("{0}", _countDown);
            if (_countDown <= 0) {
                bg.enabled = false;
                timeText.enabled = false;
                return true;
            }
            return false;
        });
    }
}
