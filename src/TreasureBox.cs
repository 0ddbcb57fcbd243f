/*
 * A treasure box whose minimap marker follows bActive at Awake and can be toggled later. It picks
 * its sprite by rarity and, once BoxGuide is called, repeatedly reports its position to the player
 * indicator manager.
 */
using UnityEngine;

public class TreasureBox : MMonoBehaviour
{
    public int treasureId;
    public GameObject minimap;
    //箱子稀有度对应的图片
    public Sprite[] boxSprites;
    //是否存在guide,创建时赋值
    public bool bActive;

    void Awake()
    {
        // bActive is read only here, so it has to be set before Awake runs.
        if (bActive)
            minimap.SetActive(true);
        else
            minimap.SetActive(false);
    }

    public void ShowMinimap()
    {
        minimap.SetActive(true);
    }

    public void HideMinimap()
    {
        minimap.SetActive(false);
    }

    public void SetBoxRate(int rate)
    {
        // Rate is 1-based, so rate 1 uses the first sprite; with an empty array the call does
        // nothing.
        if (boxSprites.Length > 0)
            GetComponent<SpriteRenderer>().sprite = boxSprites[rate - 1];
    }

    public void BoxGuide()
    {
        // Starts calling BoxGuideRepeat through DelayRepeat with 0.2 and 0.2.
        DelayRepeat(0.2f, 0.2f, BoxGuideRepeat);
    }

    void BoxGuideRepeat()
    {
        OtherPlayerIndicatorManager.instance.OnLookAtTreasurePos(transform.position);
    }

}
