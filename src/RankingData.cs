/*
 * Client store for leaderboard data. The constructor registers three message handlers and reads
 * the dungeon time limit and the grade thresholds from config. Each per-role ranking reply
 * replaces that role's list and stamps its arrival time. The double ranking does the same, and
 * both raise RankingInfoUpdate with the role. The best-level reply stores the personal record
 * without an event. GetGraded turns a timer value into a grade from the thresholds, and the two
 * setters store the last countdown and the current level for other code to read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankingData : MObject , IMData
{
    public RankingData()
    {
        RegisterMsg(ProtoID.MSG_RANK_GET,new ProtocalHander(OnRanking));
        RegisterMsg(ProtoID.MSG_RANK_BEST_LEVEL, new ProtocalHander(OnBestLevel));
        RegisterMsg(ProtoID.MSG_RANK_DOUBLE_GET, new ProtocalHander(OnRankDoubleGet));
        //初始化旋转时间
        countDownMax = MConfig.Config.constant.dic[(int)ConstantID.rankDungeonTimeMax].value;
        // Each stored percent is 1 minus its constant, so it is the fraction of countDownMax that
        // a timer must exceed. A constant of 0.2 gives 0.8.
        sPercent = 1 - MConfig.Config.constant.dic[(int)ConstantID.sScorePercent].value;
        aPercent = 1 - MConfig.Config.constant.dic[(int) ConstantID.aScorePercent].value;
        bPercent = 1 - MConfig.Config.constant.dic[(int) ConstantID.bScorePercent].value;
        rankDungeonListInfo = new List<int>();
        // Holds the numbers 1 to 50.
        for (int i = 1; i < 51; i++)
        {
            rankDungeonListInfo.Add(i);
        }
    }
    public List<int> rankDungeonListInfo { get; private set; }
    /// <summary>
    /// Each list stays null until the first reply for that role arrives.
    /// </summary>
    public List<MPtRankCell> warriorListInfo { get; private set; }
    public List<MPtRankCell> rangerListInfo { get; private set; }
    public List<MPtRankCell> magicianListInfo { get; private set; }
    public List<MPtRankCell> ministerListInfo { get; private set; }
    public List<MPtRankCell> ninjaListInfo { get; private set; }
    public List<MPtRankDoubleCell> doubleListInfo { get; private set; }
    public int currentGrade { get; private set; }
    public int bestLevel { get; private set; }
    public float bestTime { get; private set; }
    public int currentLevel { get; private set; }
    public float sPercent { get; private set; }
    public float aPercent { get; private set; }
    public float bPercent { get; private set; }
    public float countDownMax { get; private set; }
    public float lastCountDown { get; private set; }
    public long warriorLastAskTime { get; private set; }
    public long rangerLastAskTime { get; private set; }
    public long magicianLastAskTime { get; private set; }
    public long ministerLastAskTime { get; private set; }
    public long ninjaLastAskTime { get; private set; }
    public long doubleLastAskTime { get; private set; }

    private void OnRankDoubleGet(object p)
    {
        MPtRankDoubleGet msg = p as MPtRankDoubleGet;
        doubleListInfo = msg.ranks;

        // Arrival time of the reply in milliseconds, taken from GetlastAskTime.
        doubleLastAskTime = GetlastAskTime();
        RecordByRole recordByRole = RecordByRole.Double;
        EventManager.CallEvent(EventID.RankingInfoUpdate, recordByRole);
    }
    private void OnBestLevel(object p)
    {
        MPtRankBestLevel msg = p as MPtRankBestLevel;
        bestLevel = msg.level;
        bestTime = msg.time;
    }
    private void OnRanking(object p)
    {
        MPtRankGet msg = p as MPtRankGet;
        // The whole list is filed under the role of its first entry. An empty reply stores nothing
        // and raises the event with None.
        int num = msg.ranks.Count;
        RecordByRole recordByRole = RecordByRole.None;
        if (num > 0)
        {
            recordByRole = (RecordByRole) msg.ranks[0].role;
            // A role value outside the listed cases falls to default and is not stored, but the
            // event below still fires with it.
            switch (recordByRole)
            {
                case RecordByRole.None:
                    break;
                case RecordByRole.warrior:
                    warriorListInfo = msg.ranks;
                    warriorLastAskTime = GetlastAskTime();
                    break;
                case RecordByRole.Ranger:
                    rangerListInfo = msg.ranks;
                    rangerLastAskTime = GetlastAskTime();
                    break;
                case RecordByRole.Magician:
                    magicianListInfo = msg.ranks;
                    magicianLastAskTime = GetlastAskTime();
                    break;
                case RecordByRole.Minister:
                    ministerListInfo = msg.ranks;
                    ministerLastAskTime = GetlastAskTime();
                    break;
                case RecordByRole.Ninja:
                    ninjaListInfo = msg.ranks;
                    ninjaLastAskTime = GetlastAskTime();
                    break;
                default :
                    break;
            }
        }
        EventManager.CallEvent(EventID.RankingInfoUpdate, recordByRole);
    }

    private long GetlastAskTime()
    {
        // Subtracts the Unix epoch, shifted to local time, from the local now, which gives
        // milliseconds since the epoch as a long.
        DateTime tempTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long lastAskTime = (long) (DateTime.Now - tempTime).TotalMilliseconds;
        return lastAskTime;
    }

    /// <summary>
    /// Higher timer values earn better grades. With countDownMax 100 and percents 0.8, 0.5 and 0.2,
    /// the cut-offs are 80, 50 and 20, so a timer of 60 grades A and a timer of 10 grades C. A
    /// value exactly on a cut-off takes the lower grade. The result is also stored in currentGrade.
    /// </summary>
    public ScoreType GetGraded(float timer)
    {
        if (timer > countDownMax*sPercent)
        {
            currentGrade = (int) ScoreType.S;
            return  ScoreType.S;
        }
        else if(timer <=countDownMax*sPercent && timer > countDownMax*aPercent)
        {
            currentGrade = (int) ScoreType.A;
            return ScoreType.A;
        }
        else if(timer <=countDownMax*aPercent && timer > countDownMax * bPercent)
        {
            currentGrade = (int) ScoreType.B;
            return ScoreType.B;
        }
        else
        {
            currentGrade = (int) ScoreType.C;
            return ScoreType.C;
        }
    }

    public void SetLastCountDownTimer(float lastTimer)
    {
        lastCountDown = lastTimer;
    }

    public void SetCurrentLevel(int level)
    {
        currentLevel = level;
    }

    public void ClearData()
    {
    }
}
