/*
 * Shows the leaderboard. Opening it registers the scroll view, fills in the local player's name,
 * icon, best level and best time, and rebuilds the area and role dropdowns. Picking an area or
 * role raises RankingInfoUpdate for the scroll view. A role pick first checks when that role's
 * board was last fetched and asks the server again only after three minutes have passed.
 */
using System.Collections.Generic;
using MConfig;
using System;
using UnityEngine;
using UnityEngine.UI;

public class RankingWindow : UIWindowBase
{
    public Dropdown areaDropDown;
    public Dropdown recordDropDown;
    public Text textName;
    public Text textLv;
    public Text textBestRecord;
    public Image imageRole;
    public CostumeController costume;
    public RankingScrollView rankingScrollView;
    RecordByArea recordByArea;
    RecordByRole currentSelectRole;

    /// <summary>
    /// Entry order must match RecordByRole and RecordByArea, because a selected index is cast
    /// straight to those enums.
    /// </summary>
    string[] recordRoleList = { "---按职业---", "战士单人", "游侠单人", "法师单人", "牧师单人", "忍者单人" ,"双人" };
    string[] recordAreaList = { "---按区域---", "中国", "好友" };

    long timesInterval = 180000;//3分钟

    /// <summary>
    /// Listeners are added in Awake so they are already in place when OnOpen sets the dropdown
    /// values.
    /// </summary>
    private void Awake()
    {
        areaDropDown.options = new List<Dropdown.OptionData>();
        recordDropDown.options = new List<Dropdown.OptionData>();
        areaDropDown.onValueChanged.AddListener(SwitchRecordByArea);
        recordDropDown.onValueChanged.AddListener(SwtichRecordByRole);
    }

    public override void OnOpen(object[] objs)
    {
        rankingScrollView.RegisterAllEventAndMsg();

        InitLocalPlayerRanking();
        costume.InitCostume(DataMgr.costumeData.currentCostumeList);
        InitDropDown();
    }

    void InitLocalPlayerRanking()
    {
        textName.text = DataMgr.playerData.playerName;
        int roleId = DataMgr.playerData.roleId;
        imageRole.sprite = ResourceManager.LoadPngFromBundle("icon_player_type", roleId) as Sprite;
        textLv.text = "秘境等级: "+ DataMgr.RankingData.bestLevel.ToString();
        float takeTime = DataMgr.RankingData.bestTime;
        // bestTime is in seconds, so 95 shows 1分35秒; an hour or more shows only the minutes past
        // the hour.
        DateTime finillyTime = new DateTime(0).AddSeconds(takeTime);
        textBestRecord.text = "最高成绩 : " + finillyTime.Minute + "分" + finillyTime.Second + "秒";
    }

    void InitDropDown()
    {
        areaDropDown.ClearOptions();
        recordDropDown.ClearOptions();
        List<Dropdown.OptionData> firstList = new List<Dropdown.OptionData>();
        for (int i = 0; i < recordAreaList.Length; i++)
        {
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = recordAreaList[i];
            firstList.Add(option);
        }
        areaDropDown.AddOptions(firstList);
        // Setting value fires onValueChanged when it differs from the current value, which routes
        // through SwitchRecordByArea.
        areaDropDown.value = 1;

        List<Dropdown.OptionData> secondList = new List<Dropdown.OptionData>();
        for (int i = 0; i < recordRoleList.Length; i++)
        {
            Dropdown.OptionData option = new Dropdown.OptionData();
            option.text = recordRoleList[i];
            secondList.Add(option);
        }
        recordDropDown.AddOptions(secondList);

        // The player's role id is used directly as the option index.
        recordDropDown.value = DataMgr.playerData.roleId;
    }

    void SwitchRecordByArea(int index)
    {
        recordByArea = (RecordByArea)index;
        // Sends the last chosen role, so an area change keeps the current role filter.
        EventManager.CallEvent(EventID.RankingInfoUpdate, currentSelectRole, recordByArea);
    }

    void SwtichRecordByRole(int roleId)
    {
        RecordByRole role = (RecordByRole)roleId;
        switch (role)
        {
            case RecordByRole.None:
                // None raises the update with the role alone, with no area and no server request.
                EventManager.CallEvent(EventID.RankingInfoUpdate, RecordByRole.None);
                break;
            case RecordByRole.warrior:
                long warriorTimes = DataMgr.RankingData.warriorLastAskTime;
                ExecuteSwitchRole(role, warriorTimes);
                break;
            case RecordByRole.Ranger:
                long rangerTimes = DataMgr.RankingData.rangerLastAskTime;
                ExecuteSwitchRole(role, rangerTimes);
                break;
            case RecordByRole.Magician:
                long magicianTimes = DataMgr.RankingData.magicianLastAskTime;
                ExecuteSwitchRole(role, magicianTimes);
                break;
            case RecordByRole.Minister:
                long ministerTimes = DataMgr.RankingData.ministerLastAskTime;
                ExecuteSwitchRole(role, ministerTimes);
                break;
            case RecordByRole.Ninja:
                long ninjaTimes = DataMgr.RankingData.ninjaLastAskTime;
                ExecuteSwitchRole(role, ninjaTimes);
                break;
            case RecordByRole.Double:
                long doubleTimes = DataMgr.RankingData.doubleLastAskTime;
                ExecuteSwitchRole(role, doubleTimes);
                break;
            default:
                break;
        }
        // This is stored after dispatch; ExecuteSwitchRole reads recordByArea, not this field.
        currentSelectRole = role;
    }

    void ExecuteSwitchRole(RecordByRole roleId, long lastAskTime)
    {
        // Milliseconds since the Unix epoch, taken in local time, for comparison with the per-role
        // last ask time.
        DateTime startDateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long currentTime = (long)((DateTime.Now - startDateTime).TotalMilliseconds);
        long mError = currentTime - lastAskTime;
        // Refetches only when more than timesInterval has passed: a request made 200000 ms ago
        // triggers a new one, while one made 60000 ms ago reuses the cached list through the
        // event.
        if (mError > timesInterval)
        {
            if (roleId == RecordByRole.Double)
            {
                MPtRankDoubleGet.Send();
            }
            else
            {
                MPtRankGet.Send((int)roleId);
            }
        }
        else
        {
            EventManager.CallEvent(EventID.RankingInfoUpdate, roleId, recordByArea);
        }
    }

    public override void OnClose()
    {
        // Drops the window's event and message registrations; OnOpen registers the scroll view's
        // again.
        RemoveAllEventAndMsg();
    }
}
