/*
 * OnOpen reads the tooltip kind from objs[0] and passes the remaining arguments to
 * itemDetailsPanel. Bag and storage kinds carry an MPsItemInfo in objs[1], and the default-skill
 * kind carries a character id and a slot index. OnClose, OnHide and Close each clear the panel.
 * CalulatePosition places a box of a given size beside an icon and keeps it inside the screen,
 * using screen half-sizes and a scaled border that are refreshed on every call.
 */
using UnityEngine;

/// <summary>
/// Tooltip for a bag, storage or skill item. It closes on a background tap, on a DropBagItem event
/// or through Close.
/// </summary>
public class TipsWindow : UIWindowBase
{        
    /// <summary>
    /// Gap in canvas units between the tooltip and the screen edge; it is multiplied by the canvas
    /// scaleFactor into currentBorder, so 10 at scale 2 gives 20 pixels.
    /// </summary>
    [Range(0f,500f)]
    public float border = 10f;
    float currentBorder;

    public ItemDetailsPanel itemDetailsPanel;

    // 主界面画布
    private Canvas uiManagerCanvas;

    TIPS_TYPE tipsType;
    int halfWidth;
    int halfHeight;

    private void Awake()
    {
        // UIMixedManager.s_UIManagerGo must already exist with a Canvas when this Awake runs.
        uiManagerCanvas = UIMixedManager.s_UIManagerGo.GetComponent<Canvas>();
        RefreshScreenData();

        EventManager.RegisterEvent(EventID.DropBagItem, OnDrop);            
    }

    public override void OnOpen(params object[] objs)
    {
        // objs[0] must be a boxed TIPS_TYPE; any kind not listed below leaves the panel untouched.
        tipsType = (TIPS_TYPE)objs[0];
        switch(tipsType)
        {
            case TIPS_TYPE.BAG_ITEM_DETAILS:
            case TIPS_TYPE.STORAGE_ITEM_DETAILS:
                MPsItemInfo mpsItemInfo = (MPsItemInfo)objs[1];
                Vector2 buttonPos = (Vector2)objs[2];
                Vector2 buttonSize = (Vector2)objs[3];
                itemDetailsPanel.Show(mpsItemInfo, tipsType);
                break;
            case TIPS_TYPE.DEFAULE_SKILL:
                // For the skill kind, objs[1] and objs[2] must be boxed ints, or the unboxing
                // casts throw InvalidCastException.
                int charId = (int)objs[1];
                int slotIndex = (int)objs[2];
                itemDetailsPanel.Show(null, tipsType, charId, slotIndex);
                break;
        }                     
    }

    public override void OnClose()
    {            
        itemDetailsPanel.Clear();
    }

    public override void OnHide()
    {
        itemDetailsPanel.Clear();
    }

    public void Close()
    {
        itemDetailsPanel.Clear();
        UIMixedManager.CloseUIWindow<TipsWindow>();            
    }        
    
    public void OnDrop(params object[] args)
    {        
        UIMixedManager.CloseUIWindow(this);            
    }


    void RefreshScreenData()
    {
        halfWidth = Screen.width / 2;
        halfHeight = Screen.height / 2;

        currentBorder = border * uiManagerCanvas.scaleFactor;
    }

    /// <summary>
    /// Returns the tooltip centre for an icon centred at iconPos. Positions are measured from the
    /// bottom-left corner in screen pixels, matching the edge checks against 0 and
    /// Screen.width/height.
    /// </summary>
    Vector2 CalulatePosition(Vector2 iconPos, Vector2 iconSize, Vector2 tipsSize)
    {
        // Screen size and canvas scale are reread here, so changes since Awake are picked up.
        RefreshScreenData();

        bool IsRight;
        // An x from 0 to halfWidth inclusive counts as the left half; anything else, negatives
        // included, counts as the right half; y is split the same way.
        if (iconPos.x >= 0 && iconPos.x <= halfWidth)
            IsRight = false;
        else IsRight = true;
        bool IsTop;
        if (iconPos.y >= 0 && iconPos.y <= halfHeight)
            IsTop = false;
        else IsTop = true;

        SCREEN_AREA area = SCREEN_AREA.NONE;
        // The area names the side the box goes to, opposite the icon's half: on 1920x1080, an icon
        // at (300,200) is left and lower, so it gets RIGHT_TOP.
        if (!IsRight && !IsTop) area = SCREEN_AREA.RIGHT_TOP;
        else if (!IsRight && IsTop) area = SCREEN_AREA.RIGHT_BOTTOM;
        else if (IsRight && !IsTop) area = SCREEN_AREA.LEFT_TOP;
        else if (IsRight && IsTop) area = SCREEN_AREA.LEFT_BOTTOM;
        
        Vector2 halfTipsSize = tipsSize / 2;
        Vector2 halfIconSize = iconSize / 2;
        Vector2 tempPos = iconPos;
        switch(area)
        {
            case SCREEN_AREA.LEFT_BOTTOM:
                tempPos.x -= halfTipsSize.x + halfIconSize.x;
                tempPos.y -= halfTipsSize.y + halfIconSize.y;
                break;
            case SCREEN_AREA.LEFT_TOP:
                tempPos.x -= halfTipsSize.x + halfIconSize.x;
                tempPos.y += halfTipsSize.y + halfIconSize.y;
                break;
            case SCREEN_AREA.RIGHT_BOTTOM:
                tempPos.x += halfTipsSize.x + halfIconSize.x;
                tempPos.y -= halfTipsSize.y + halfIconSize.y;
                break;
            case SCREEN_AREA.RIGHT_TOP:
                // With icon size (100,100) and tips size (400,300), that icon's centre becomes
                // (300+200+50, 200+150+50) = (550,400), so the box's corner meets the icon's
                // corner.
                tempPos.x += halfTipsSize.x + halfIconSize.x;
                tempPos.y += halfTipsSize.y + halfIconSize.y;
                break;
        }
        //边界裁剪

        float posAbsX = 0;
        float posAbsY = 0;
        //Left
        posAbsX = tempPos.x - halfTipsSize.x;
        // Edges are checked in turn on the already moved centre; a box wider or taller than the
        // screen ends up under the right or top rule, because those run last.
        if(posAbsX < 0)
        {
            // A clamped box moves in by currentBorder: halfTipsSize.x 200 and a border of 20 put
            // the centre at 220, leaving a 20-pixel gap.
            tempPos.x = halfTipsSize.x + currentBorder;                
        }
        //Right
        posAbsX = tempPos.x + halfTipsSize.x;
        if (posAbsX > Screen.width)
        {
            tempPos.x = Screen.width - halfTipsSize.x - currentBorder;
        }
        //Bottom
        posAbsY = tempPos.y - halfTipsSize.y;
        if (posAbsY < 0)
        {
            tempPos.y = halfTipsSize.y + currentBorder;                
        }
        //Top
        posAbsY = tempPos.y + halfTipsSize.y;
        if (posAbsY > Screen.height)
        {
            tempPos.y = Screen.height - halfTipsSize.y - currentBorder;
        }    

        return tempPos;
    }
}    
