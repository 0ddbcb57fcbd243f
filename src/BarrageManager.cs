/*
 * Shows or hides chat barrage items and turns the flow of chat messages on or off. When
 * EnterDungeon fires, BarrageUpdate enables it in the main or match scene and disables it in any
 * other scene. OnValueChanged flips between the same two paths, using IsSwitchOpen to choose one.
 * Enabling registers OnChatRecive, raises SetBtnBarrageActive with true and sends message 330.
 * Disabling unregisters OnChatRecive, raises SetBtnBarrageActive with false and DetoryBarrageItem,
 * and sends message 331. OnChatRecive turns each received chat id into one barrage item.
 */
using UnityEngine;
using UnityEngine.UI;
using MConfig;

/// <summary>
/// 弹幕
/// </summary>
public class BarrageManager : MMonoBehaviour {

    public string[] avialibleScenes;

    public static BarrageManager instance;

    public bool SetToggleBarrageActive = true;
    /// <summary>
    /// Starts true, so the first OnValueChanged takes the disable branch.
    /// </summary>
    private bool IsSwitchOpen = true;

	// Use this for initialization
	void Awake () {
	    // The first instance to wake keeps the static slot; later copies leave it unchanged.
	    if (instance == null)
	    {
	        instance = this;
	    }
	}

    void Start()
    {
        Init();
    }

    void Init()
    {
        RegisterEvent(EventID.EnterDungeon, BarrageUpdate);
    }

    private void BarrageUpdate(params object[] args)
    {
        if (MSceneManager.instance.isInMainScene || MSceneManager.instance.isInMatchScene)
        {
            SetToggleBarrageActive = true;
            // SetToggleBarrageActive is set first, so listeners of the events raised inside
            // already see the new value.
            ChatStatueOn();
        }
        else
        {
            SetToggleBarrageActive = false;
            ChatStatueOff();
        }
    }

    public void OnChatRecive(object p)
    {
        MPtChatReceive protocal = p as MPtChatReceive;

        for (int i = 0; i < protocal.ids.Count; i++)
        {
            // Each id is a key into Config.chat, and that row's int text is passed to
            // LanguageHelper to get the string that is shown.
            BarrageItemWindow.instance.CreateItem(Singleton<LanguageHelper>.Instance.GetText(Config.chat[protocal.ids[i]].text));
        }
    }

    /// <summary>
    /// 开关变化
    /// </summary>
    public void OnValueChanged(bool click)
    {
        // The branch follows IsSwitchOpen, and each branch flips it at the end.
        if (IsSwitchOpen)
        {
            ChatStatueOff();
            EventManager.CallEvent(EventID.SetBtnBarrageActive, false);
            EventManager.CallEvent(EventID.DetoryBarrageItem);
            IsSwitchOpen = !IsSwitchOpen;
        }
        else
        {
            ChatStatueOn();
            EventManager.CallEvent(EventID.SetBtnBarrageActive, true);
            IsSwitchOpen = !IsSwitchOpen;
        }
    }

    private void ChatStatueOn()
    {
        // Removing before registering means two ChatStatueOn calls in a row leave one
        // registration, as long as RemoveMsg drops an existing entry.
        RemoveMsg(ProtoID.MSG_CHAT_RECEIVE, OnChatRecive);
        RegisterMsg(ProtoID.MSG_CHAT_RECEIVE, OnChatRecive);
        EventManager.CallEvent(EventID.SetBtnBarrageActive, true);
        MProtocolManager.Send(330);
    }

    private void ChatStatueOff()
    {
        RemoveMsg(ProtoID.MSG_CHAT_RECEIVE, OnChatRecive);
        EventManager.CallEvent(EventID.SetBtnBarrageActive, false);
        EventManager.CallEvent(EventID.DetoryBarrageItem);
        MProtocolManager.Send(331);
    }

}
