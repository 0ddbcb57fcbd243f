/*
 * Shows the result page of a black market draw. SetData resets the page, starts the box-opening
 * animation for the box type, and rebuilds the reward cards in shuffled order. The cards are
 * items, with all gem entries merged into one counting card, then costumes, with skins left out.
 * ShowItemAnimation then reveals the cards one by one at the animator's speed, which OnMaskClick
 * can raise to skip ahead. The continue and exit buttons appear and the mask is released only
 * after the last card. Those buttons return to the window's main page or close the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class DrawPage : MonoBehaviour 
{
    public Image boxImage;
    public Sprite spNormal;
    public Sprite spGood;
    public Sprite spGreat;

    public Transform itemGroup;
    public GameObject itemPrefab;

    public MButton btnContinue;
    public MButton btnExit;
    public Image raycastMask;

    public Animator animator;
    private GameObject _gem;
    private DrawItem _gemItem;

    /// <summary>
    /// Filled by SetData and read by the reveal coroutine, so SetData must run before
    /// ShowItemAnimation.
    /// </summary>
    private List<DrawItem> drawItemList;

    MPtBlackMarketDraw data;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void Start()
    {
        // The BlackMarketWindow must already exist when this page starts.
        btnContinue.onClickUp += UIMixedManager.GetUI<BlackMarketWindow>().ShowMainPage;
        btnExit.onClickUp += UIMixedManager.GetUI<BlackMarketWindow>().Exit;
        
    }

    public void OnMaskClick()
    {
        // The reveal coroutine reads this speed for each card, so raising it shortens the
        // remaining reveals.
        animator.speed = MGameManager.instance.skipAnimationSpeed;
    }

    public void SetData( MPtBlackMarketDraw data )
    {
        var gemCount = 0;
        // The mask blocks clicks and the buttons stay hidden until the reveal finishes.
        raycastMask.raycastTarget = true;
        btnContinue.gameObject.SetActive(false);
        btnExit.gameObject.SetActive(false);

        animator.speed = 1f;

        
        // animation
        this.data = data;
        switch ( data.boxType )
        {
            case BOX_TYPE.NORMAL:
                animator.SetTrigger("show_normal");
                break;
            case BOX_TYPE.GOOD:
                animator.SetTrigger("show_good");
                break;
            case BOX_TYPE.GREAT:
                animator.SetTrigger("show_great");
                break;
            default:
                break;
        }
        
        // item
        var tmpList = itemGroup.Cast<Transform>().ToList();
        foreach (var tmpItem in tmpList)
        {
            if( Application.isPlaying )
            {
                Destroy(tmpItem.gameObject);
            }
            else
            {
                DestroyImmediate(tmpItem.gameObject);
            }
        }
        drawItemList = new List<DrawItem>();

        data.itemIdList.ForEach
        (
            itemId =>
            {
                 
                //这里处理宝石
                if (itemId == 4) 
                {
                    // Only the first gem entry creates a card; later entries reuse it and raise
                    // the count, e.g. three gem entries give one card showing 3.
                    if (gemCount < 1) 
                    {
                        _gem = Instantiate(itemPrefab);
                        _gemItem = _gem.GetComponent<DrawItem>();
                        drawItemList.Add(_gemItem);
                    } 
                    gemCount++;
                    _gemItem.SetItem(itemId, data.boxType, new object[] { gemCount });
                } else {
                     GameObject item = Instantiate(itemPrefab);
                     DrawItem drawItem = item.GetComponent<DrawItem>();
                     drawItemList.Add(drawItem);
                     drawItem.SetItem(itemId, data.boxType);   
                    }
              
            }
        );
        data.costumeIdList.ForEach
        (
            costumeId =>
            {
                MConfig.conf_costume cfg = MConfig.Config.costume[costumeId];
                if (cfg.part == 6) //抽出来的部位是皮肤，不展示
                {
                    return ;
                }
                GameObject item = Instantiate(itemPrefab);
                DrawItem drawItem = item.GetComponent<DrawItem>();
                drawItemList.Add(drawItem);
                drawItem.SetCostume(costumeId, data.boxType);   
            }
        );
        // Shuffling before parenting gives the cards a random order in the group.
        ListHelper.Shuffle(drawItemList);
        drawItemList.ForEach
        (
            item =>
            {
                // Setting parent this way keeps the world transform, so scale and local position
                // are reset afterwards.
                item.transform.parent = itemGroup;
                item.GetComponent<RectTransform>().SetLocalScale(1f, 1f, 1f);
                item.GetComponent<RectTransform>().localPosition = Vector3.zero;
            }
        );
    }

    public void ShowItemAnimation()
    {
        StartCoroutine(ShowItemAnimationCoroutine(drawItemList));
    }

    private IEnumerator ShowItemAnimationCoroutine(List<DrawItem> list)
    {
        foreach (var item in list)
        {
            item.ShowAnimation(this.animator.speed);
            // Waits 1/speed seconds per card, e.g. speed 2 gives half-second gaps, with the speed
            // read again for each card.
            yield return new WaitForSeconds(1f / this.animator.speed);
        }
        raycastMask.raycastTarget = false;
        btnContinue.gameObject.SetActive(true);
        btnExit.gameObject.SetActive(true);
    }
}
