/*
 * Shows a match-ready prompt with a countdown. Opening the window hides the ready icons and starts
 * a per-frame countdown from the seconds and match key passed in, and copies both into
 * MatchManager every frame. Pressing agree sends a ready message and hides the button. When the
 * countdown reaches zero, the match is cancelled and the window closes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JumpToMultipleWindow : UIWindowBase
{
    public Text textCountDown;
    public MButton btnAgree;
    public Image[] iconsCountDown;
    /// <summary>
    /// Only the first instance to run Start sets this; later instances leave it pointing at the
    /// first.
    /// </summary>
    public static JumpToMultipleWindow instance;

    int matchKey;
    int count;

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        btnAgree.onClickUp += OnBtnAgreeClick;
    }

    public override void OnOpen(object[] args)
    {
        btnAgree.gameObject.SetActive(true);
        count = 0;
        for (int i = 0; i < iconsCountDown.Length; i++)
        {
            iconsCountDown[i].gameObject.SetActive(false);
        }
        if (args.Length > 0)
        {
            // args[0] and args[1] must be boxed ints, or these casts throw.
            int countTime = (int)args[0];
            int matchKey = (int)args[1];
            this.matchKey = matchKey;
            StartCoroutine(CountDownCoroutine(countTime));
        }

    }

    IEnumerator CountDownCoroutine(float countTime)
    {

        yield return new WaitUntil(() =>
        {
            countTime -= Time.deltaTime;
            // This rounds up, so 9.3 seconds left shows 10, and zero is reached only once the time
            // has fully run out.
            int ceilCountTime = Mathf.CeilToInt(countTime);
            textCountDown.text = string.Format("{0}", ceilCountTime);
            MatchManager.instance.countTime = ceilCountTime;
            MatchManager.instance.match_key = matchKey;
            if (ceilCountTime <= 0)
            {
                MatchManager.instance.isMatching = false;
                EventManager.CallEvent(EventID.SetMatchUIState, false);
                MPtMatchCancel.Send(matchKey);
                UIMixedManager.CloseUIWindow(this);
                return true;
            }
            return false;

        });
    }

    void OnBtnAgreeClick(GameObject go)
    {
        MatchManager.instance.isMatching = false;
        MPtMatchReady.Send(matchKey);
        EventManager.CallEvent(EventID.SetMatchUIState, false);
        btnAgree.gameObject.SetActive(false);
    }

    public void SetIconsState()
    {
        // count cycles 0, 1, 0, so only the first two icons are lit: the first call lights icon 0,
        // the second lights icon 1 and resets count.
        iconsCountDown[count++].gameObject.SetActive(true);
        if (count > 1)
        {
            count = 0;
        }
    }


}
