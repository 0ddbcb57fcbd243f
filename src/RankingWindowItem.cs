/*
 * Fills one leaderboard row from the rank, name, role icon, time taken, level and record date.
 */
using UnityEngine;
using UnityEngine.UI;
using MConfig;
using System;
public class RankingWindowItem : MonoBehaviour
{
    public Text txtRank;
    public Text txtName;
    public Text txtTakeTime;
    public Text txtRankLevel;
    public Text txtDataTime;
    public Image imgRole;
    public void SetData(int rank, string name, int roleId, float takeTime, int rankLevel, int date)
    {
        txtRank.text = rank.ToString();
        txtName.text = name;
        imgRole.sprite = ResourceManager.LoadPngFromBundle("icon_player_type", roleId) as Sprite;
        // takeTime is truncated to whole seconds, so 185.7 shows 3分5秒.
        TimeSpan ts = new TimeSpan(0, 0, (int)takeTime);
        DateTime timeDate = new DateTime(ts.Ticks);
        txtTakeTime.text = timeDate.Minute + "分" + timeDate.Second + "秒";
        txtRankLevel.text = rankLevel.ToString();
        // date is read as Unix seconds with no time-zone conversion, and the parts are unpadded:
        // 86400 shows 1970-1-2 0:0:0.
        DateTime dateTime = new DateTime(1970, 1, 1).AddSeconds(date);
        txtDataTime.text = dateTime.Year + "-" + dateTime.Month + "-" + dateTime.Day + " " + dateTime.Hour + ":" + dateTime.Minute + ":" + dateTime.Second;  
    }
}
