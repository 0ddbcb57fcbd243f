using UnityEngine;

public class TalkingDateHelper : MonoBehaviour
{
    /// <summary>
    /// talkinggame gameID
    /// </summary>
    public static string talkingDataKey = "YOUR_TALKINGDATA_APP_ID";

    /// <summary>
    /// 安装来源
    /// </summary>
    public static string[] placeName = { "TapTap" };
    /// <summary>
    /// 安装来源Id
    /// </summary>
    public static int placeIndex = 0;

    /// <summary>
    /// talkingdata统计初始化
    /// </summary>
    public static void DomainLog(string userName)
    {
        // The SDK starts before the account is bound. placeIndex must index placeName, so with one
        // entry only 0 is valid.
        TalkingDataGA.OnStart(talkingDataKey, placeName[placeIndex]);
        Debug.LogWarning("Unity SDK  init completed ");
        TDGAAccount.SetAccount(userName);
    }
}
