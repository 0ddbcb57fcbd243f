/*
 * Drives the ranked dungeon HUD. Start reads the time limit and grade thresholds, and OnOpen
 * starts a countdown coroutine that ticks every 0.1 seconds, recolours the time bar by grade band
 * and stores the remaining time. Boss-progress messages fill the kill bar. When the settle event
 * fires, the window shows the grade for the remaining time, reports the time taken to the server
 * and stops the countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MConfig;

public class RankDungeonWindow : UIWindowBase
{
    public Text txtLv;

    public Text txtCountDown;

    public Slider sliderCountDown;

    public Image fillRect;

    public Text txtFinilyLv;

    public Transform imgScoreRoot;

    public Text txtFinillyTackTime;

    public Transform settleScoresRoot;

    public Text txtKillProgress;

    public Slider sliderKillProgress;

    public Transform killCountRoot;

    public Color colorS;
    public Color colorA;
    public Color colorB;
    public Color colorC;

    float takeTimer;
    float countDown;
    float countDownMAX;
    float sPercent;
    float aPercent;
    float bPercent;
    float progressMax;
    WaitForSeconds wait = new WaitForSeconds(0.1f);
    Animator animSettleScores;

    float timeS;
    float timeA;
    float timeB;
    float timeC;

    private void Start()
    {
        RegisterEvent(EventID.RankDungeonSettleScores, OnDungeonSettleScores);
        RegisterMsg(ProtoID.MSG_BOSS_PROGRESS, RankDungeonBossProgress);
        animSettleScores = GetComponent<Animator>();
        countDownMAX = DataMgr.RankingData.countDownMax;
        sliderCountDown.maxValue = countDownMAX;
        // Constant entry 105 supplies the divisor that turns boss progress into a 0–1 bar value.
        progressMax = Config.constant.dic[105].value;
        sPercent = DataMgr.RankingData.sPercent;
        aPercent = DataMgr.RankingData.aPercent;
        bPercent = DataMgr.RankingData.bPercent;

        // Thresholds are fractions of the limit: with a 300-second limit and sPercent 0.8, timeS
        // is 240, so more than 240 seconds left shows colorS.
        timeS = countDownMAX * sPercent;
        timeA = countDownMAX * aPercent;
        timeB = countDownMAX * bPercent;
        timeC = 0;
        
    }

    public override void OnOpen(params object[] args)
    {
        // args[0] must be a boxed float; a boxed int makes this unboxing cast throw.
        countDown = (float)args[0];
        txtLv.text = "秘境等级 : " + DataMgr.dungeonData.level;
        txtKillProgress.text = 0 + " %";
        settleScoresRoot.gameObject.SetActive(false);
        sliderKillProgress.value = 0;
        StartCoroutine(CountDownCoroutine());
        // The kill counter is hidden in boss dungeons and shown everywhere else.
        if (!RankingDungeonManager.instance.IsInBossDungeon())
        {
            if (!killCountRoot.gameObject.activeSelf)
            {
                killCountRoot.gameObject.SetActive(true);
            }
        }
        else
        {
            killCountRoot.gameObject.SetActive(false);
        }
    }

    IEnumerator CountDownCoroutine()
    {
        while(true)
        {
            // Each pass subtracts exactly the 0.1-second wait below rather than measured frame
            // time.
            countDown -= 0.1f;
            if(countDown > timeS)
            {
                fillRect.color = colorS;
            }
            else if(countDown <= timeS && countDown > timeA)
            {
                fillRect.color = colorA;
            }
            else if(countDown <= timeA && countDown > timeB)
            {
                fillRect.color = colorB;
            }
            else
            {
                // Anything at or below timeB, including zero and negative values, gets the C
                // colour.
                fillRect.color = colorC;
            }

            if (countDown > 0)
            {
                sliderCountDown.value = countDown;
                // The time is truncated to whole seconds and shown without padding, so 125.4
                // seconds reads 2:5.
                TimeSpan ts = new TimeSpan(0, 0, (int)countDown);
                DataMgr.RankingData.SetLastCountDownTimer(countDown);
                txtCountDown.text = "剩余时间 : " + ts.Minutes + ":" + ts.Seconds;
                yield return wait;
            }
            else
            {
                // At zero, the slider, the stored timer and the text are all pinned to 0, and the
                // loop ends.
                sliderCountDown.value = 0;
                DataMgr.RankingData.SetLastCountDownTimer(0);
                txtCountDown.text = "剩余时间 : 0";
                break;
            }
        }
        yield return null;
    }

    Color GetColor(string color)
    {
        // ConvertColor stores 0–255 channel values in a Color; dividing by 255 brings them back to
        // Unity's 0–1 range.
        float re = (float)ConvertColor(color).r / 255;
        float gr = (float)ConvertColor(color).g / 255;
        float bl = (float)ConvertColor(color).b / 255;
        float al = (float)ConvertColor(color).a / 255;

        return new Color(re, gr, bl, al);
    }

    Color ConvertColor(string colorString)
    {
        // Reads a six-digit hex RGB string: FF8000 gives r 255, g 128 and b 0, with alpha fixed at
        // 255. A non-hex string makes int.Parse throw.
        int v = int.Parse(colorString, System.Globalization.NumberStyles.HexNumber);
        Color c = new Color();
        c.r = Convert.ToByte((v >> 16) & 255);
        c.g = Convert.ToByte((v >> 8) & 255);
        c.b = Convert.ToByte((v >> 0) & 255);
        c.a = 255f;
        return c;
    }

    private void OnDungeonSettleScores(params object[] args)
    {
        settleScoresRoot.gameObject.SetActive(true);
        animSettleScores.SetTrigger("RankDungoenSettle");
        // The grade comes from the time still left on the clock.
        ScoreType scoreType = DataMgr.RankingData.GetGraded(countDown);
        UnityEngine.Object sModel = ResourceManager.LoadPrefabFromBundle("rankdungeonscoretype", (int)scoreType);
        GameObject s = Instantiate(sModel) as GameObject;
        s.transform.SetParent(imgScoreRoot, false);
        RectTransform trans = s.GetComponent<RectTransform>();
        trans.anchorMax = new Vector2(1f, 1f);
        trans.anchorMin = Vector2.zero;
        trans.sizeDelta = Vector2.zero;
        int level = DataMgr.RankingData.currentLevel;
        txtFinilyLv.text = level.ToString();
        if (scoreType != ScoreType.C)
        {   
                // Time taken is the limit minus the remaining time: 300 and 120 give 180 seconds,
                // shown as 3分0秒 below.
                takeTimer = countDownMAX - countDown;
            if (DataMgr.dungeonData.dungeonType == DungeonType.Rank)
            {
                MPtRankTimeSend.Send(level, takeTimer);
            }
            else if(DataMgr.dungeonData.dungeonType == DungeonType.RankMul)
            {
                // Of the two clients, only the one with the smaller player key sends the shared
                // record, and it names the other player.
                int localPlayerKey = MPlayerManager.instance.localPlayer.key;
                Player firstOhterPlayer = MPlayerManager.instance.GetFirstOtherPlayer();
                //因服务器判断原因 客户端 只能发送数值大的玩家排名信息
                if (localPlayerKey < firstOhterPlayer.key)
                {
                    MPtRankDoubleTimeSend.Send(firstOhterPlayer.key, firstOhterPlayer.playerName,
                        firstOhterPlayer.roleId, DataMgr.dungeonData.level, takeTimer);
                }
            }
        }
        TimeSpan timeSpan = new System.TimeSpan(0, 0, (int)takeTimer);
        DateTime finillyTime = new DateTime(timeSpan.Ticks);
        txtFinillyTackTime.text = finillyTime.Minute + "分" + finillyTime.Second + "秒";
        // Stopping the countdown keeps the remaining time and its stored copy from changing after
        // settlement.
        StopAllCoroutines();
    }

    void RankDungeonBossProgress(object p)
    {
        MPtBossProgress protocal = p as MPtBossProgress;      
        // progressMax is a float, so this divides in floating point: 45 over 100 gives 0.45, and
        // the text reads 45 %.
        int percentage = protocal.value;
        float value = percentage / progressMax;
        sliderKillProgress.value = value;
        txtKillProgress.text = value * 100 + " %";
    }
}
