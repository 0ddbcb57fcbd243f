/*
 * Window for choosing a barrage chat line. Chat items call SendBarrage, which sends the message id
 * only while canSendBarrage is set. A toggle drives OnValueChanged, which sets that flag, shows or
 * hides root and raises SetBtnBarrageActive. The close button closes the window through
 * UIMixedManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BarrageWindow : UIWindowBase
{
    public GameObject BarrageTextItem;
    public Transform root;
    public Transform content;
    public GameObject select;
    public MButton btnClose;

    public static BarrageWindow instance;

    public bool canSendBarrage = true;

    bool IsSwitchOpen = true;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // The close handler is subscribed in Awake, which runs once per component, so it is
        // attached a single time.
        btnClose.onClickDown += OnBtnCloseClick;
    }

    void OnBtnCloseClick()
    {
        UIMixedManager.CloseUIWindow(this, true);
    }

    public void SendBarrage(int textId)
    {
        if (canSendBarrage)
        {
            MPtChatSend.Send(textId);
        }
    }

    public void OnValueChanged(bool click)
    {
        canSendBarrage = click;
        root.gameObject.SetActive(click);

        // IsSwitchOpen flips on every call whatever click is: the first call sends false, the next
        // true, and so on.
        if (IsSwitchOpen)
        {
            EventManager.CallEvent(EventID.SetBtnBarrageActive, false); 
            IsSwitchOpen = !IsSwitchOpen;
        }
        else { 
            EventManager.CallEvent(EventID.SetBtnBarrageActive, true);
            IsSwitchOpen = !IsSwitchOpen;
        }
    }

    IEnumerator CDCoroutine(float timeMax)
    {
        float _timeCount = timeMax;
        int _countDown = Mathf.FloorToInt(_timeCount);

        yield return new WaitUntil(()=> 
        {
            _timeCount -= Time.deltaTime;
            _countDown = Mathf.CeilToInt(_timeCount);
            if (_countDown <= 0)
            {
                return true;
            }
            return false;
        });
    }
}
