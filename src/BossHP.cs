/*
 * Layered boss health bar: hpMax is split evenly over the bar images, and the current value fills
 * whole bars up to the one holding the remainder. Init places the reduce indicator and runs an
 * intro tween filling from 0 to hpMax, during which Invincible is raised true and then false.
 * UpdateHP then recomputes the layers from each new hp, tweening the partly filled bar and moving
 * the shared indicator along it. txtCount shows how many layers are active.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BossHP : MonoBehaviour
{
    public RectTransform[] HPRectTransArray;
    public bool[] HPActiveArray;

    [Range(0f, 1f)]
    public float ReduceSeconds = 0.2f;
    private int hpCountMax;

    public int hpMax;
    public int singleHPMax;

    public int currentHP;

    public Text txtCount;

    public Transform elementTransform;
    public RectTransform ReduceIndicatorRectTrans;
    public float singleLengh;

    public bool isOnInit = false;

    private void Awake()
    {
    }

    public void Init(int hp, int hpMax, Action onInitStart, Action onInitEnd)
    {
        // The first bar's width minus the indicator's width is the indicator's travel, and the
        // indicator starts at the full end.
        hpCountMax = HPRectTransArray.Length;
        HPActiveArray = new bool[HPRectTransArray.Length];
        singleLengh = HPRectTransArray[0].sizeDelta.x - ReduceIndicatorRectTrans.sizeDelta.x;

        Vector3 localPos = ReduceIndicatorRectTrans.localPosition;
        localPos.x = singleLengh;
        ReduceIndicatorRectTrans.localPosition = localPos;
        ReduceIndicatorRectTrans.gameObject.SetActive(false);

        this.hpMax = hpMax;
        // Bar share is at least 1, e.g. hpMax 1000 over 4 bars gives 250; hpMax below the bar
        // count still gives 1.
        this.singleHPMax = Mathf.Max(hpMax / HPRectTransArray.Length, 1);
        this.currentHP = hp;
        InitAnimation(onInitStart, onInitEnd);
    }

    /// <summary>
    /// 血条动画显示
    /// </summary>
    /// <param name="onInitStart"></param>
    /// <param name="onInitEnd"></param>
    public void InitAnimation(Action onInitStart, Action onInitEnd)
    {
        onInitStart();
        // The intro fills to hpMax, not to the hp passed to Init, over ReduceSeconds times 10,
        // e.g. 0.2 gives 2 seconds; onInitStart is called at once and onInitEnd on completion.
        LeanTween.value(0, hpMax, ReduceSeconds * 10)
            .setEase(LeanTweenType.linear)
            .setOnStart(() =>
            {
                isOnInit = true;
                EventManager.CallEvent(EventID.Invincible, true);
                ReduceIndicatorRectTrans.gameObject.SetActive(true);
            })
            .setOnUpdate(InitHpUpdate)
            .setOnComplete(()=> 
            {
                isOnInit = false;
                EventManager.CallEvent(EventID.Invincible, false);
                ReduceIndicatorRectTrans.gameObject.SetActive(false);
                onInitEnd();
            });
    }

    public void UpdateHP(params object[] args)
    {
        // args must hold hp then hpMax as boxed ints; an unchanged hp returns early even when
        // hpMax differs.
        int hp = (int)args[0];
        int hpMax = (int)args[1];
        if (currentHP == hp) return;  

        this.hpMax = hpMax;
        this.singleHPMax = Mathf.Max(hpMax / HPRectTransArray.Length, 1);
        this.currentHP = hp;

        // With a share of 250 and hp 620: index 2, remainder 120, so bars 0 and 1 are full, bar 2
        // tweens to 0.48 and bar 3 is hidden. hp 1000 gives index 4, past the last bar, so all
        // four stay full.
        int indexHP = hp / singleHPMax;
        int subHP = hp % singleHPMax;

        // Because enabled bars are visited in ascending order, txtCount ends at the highest active
        // bar, e.g. "X3" for index 2.
        for (int i = 0; i < hpCountMax; i++)
        {
            if(indexHP>=i)
            {
                SetActiveHP(i, true);
            }
            else
            {
                SetActiveHP(i, false);
            }

            if (indexHP == i)
            {
                SetHP(i, subHP, singleHPMax);
            }
            else if (indexHP > i)
            {
                SetHPFull(i);
            }
        }
    }

    /// <summary>
    /// 特殊情况：Boss开幕第一次展现时血量条变化
    /// </summary>
    /// <param name="leanHp"></param>
    private void InitHpUpdate(float leanHp)
    {
        // Same layering as UpdateHP, but the partial bar is scaled at once, since the intro tween
        // already supplies the motion.
        int indexHP = (int)leanHp / singleHPMax;
        int subHP = (int)leanHp % singleHPMax;

        for (int i = 0; i < hpCountMax; i++)
        {
            if (indexHP >= i)
            {
                SetActiveHP(i, true);
            }
            else
            {
                SetActiveHP(i, false);
            }

            if (indexHP == i)
            {
                SetHPImmediatlly(i, subHP, singleHPMax);
            }
            else if (indexHP > i)
            {
                SetHPFull(i);
            }
        }
    }

    private void SetActiveHP(int index, bool enable)
    {
        if (enable)
        {
            // Rewritten for every enabled bar; only the last write in the loop stays visible.
            txtCount.text = string.Format("X{0}", index + 1);
        }

        if (HPRectTransArray[index].gameObject.activeSelf == enable)
        {
            return;
        }
        HPRectTransArray[index].gameObject.SetActive(enable);
    }

    /// <summary>
    /// Boos初始血量
    /// </summary>
    /// <param name="index"></param>
    /// <param name="hp"></param>
    /// <param name="singleHPMax"></param>
    private void SetHPImmediatlly(int index, int hp, int singleHPMax)
    {
        // Remainder over share, clamped to 0..1, becomes the bar's x scale, e.g. 120 of 250 gives
        // 0.48.
        float scale = Mathf.Clamp01((float)hp / (float)singleHPMax); 
        Vector3 scaleVec = HPRectTransArray[index].localScale;
        scaleVec.x = scale;
        HPRectTransArray[index].localScale = scaleVec;
        OnHpUpdate(scaleVec);
    }
    
    private void SetHP(int index, int hp, int singleHPMax)
    {
        float scale = Mathf.Clamp01((float)hp / (float)singleHPMax);
        Vector3 scaleVec = HPRectTransArray[index].localScale;
        scaleVec.x = scale;

        // Any running tween on this bar is cancelled first so quick successive hits don't compete
        // for the scale.
        LeanTween.cancel(HPRectTransArray[index]);
        LeanTween.scale(HPRectTransArray[index], scaleVec, ReduceSeconds)
            .setEase(LeanTweenType.linear)
            .setOnStart(() =>
            {
                ReduceIndicatorRectTrans.gameObject.SetActive(true);
            })
            .setOnUpdate(OnHpUpdate)
            .setOnComplete(() =>{
                ReduceIndicatorRectTrans.gameObject.SetActive(false);
            });
    }

    private void SetHPFull(int index)
    {
        Vector3 scaleVec = HPRectTransArray[index].localScale;
        scaleVec.x = 1;
        HPRectTransArray[index].localScale = scaleVec;
    }

    public void OnHpUpdate(Vector2 scale)
    {
        // Indicator x follows the bar's scale, e.g. travel 380 and scale 0.48 give 182.4.
        float length = singleLengh * scale.x;
        Vector3 localPos = ReduceIndicatorRectTrans.localPosition;
        localPos.x = length;
        ReduceIndicatorRectTrans.localPosition = localPos;
    }
}
