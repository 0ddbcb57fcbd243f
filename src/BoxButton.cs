/*
 * Runs the buy button for one black market box, whose config row is looked up by its box type.
 * SetData shows the box's cost and picks the currency icon from the BlackMarketWindow's sprites. A
 * click first checks the diamond or gold balance. It then checks that there are enough free bag
 * slots for the box's drops that go into the bag. A draw request is sent only if both checks pass;
 * each failed check reports an error through the window and stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxButton : MButton {
    public BOX_TYPE boxType;
    public Image imgIcon;
    public Text txtCost;

    void Awake()
    {
        onClickUp += new OnClickUp(Execute);
    }

    public void SetData()
    {
        MConfig.conf_black_market cfg = MConfig.Config.black_market[(int)boxType];

        BlackMarketWindow window ;

        window = UIMixedManager.GetUI<BlackMarketWindow>();

        txtCost.text = string.Format("{0}", cfg.cost);

        // Currencies other than diamond and gold leave the icon sprite as it was.
        switch (cfg.cost_type)
        {
            case CurrencyType.Diamond:
                imgIcon.sprite = window.spDiamond;
                break;
            case CurrencyType.Gold:
                imgIcon.sprite = window.spCoin;
                break;
            default:
                break;
        }

        imgIcon.SetNativeSize();
    }

    private void Execute( GameObject go )
    {
        MConfig.conf_black_market cfg = MConfig.Config.black_market[(int)boxType];
        

        // Any other currency type skips the balance check.
        switch ( cfg.cost_type)
        {
            case CurrencyType.Diamond:
                if (DataMgr.currencyData.diamond < cfg.cost)
                {
                    UIMixedManager.GetUI<BlackMarketWindow>().SetError(BLACK_ERROR_STR.DIAMOND_NOT_ENOUGH);
                    return;
                }
                break;
            case CurrencyType.Gold:
                if (DataMgr.currencyData.gold < cfg.cost)
                {
                    UIMixedManager.GetUI<BlackMarketWindow>().SetError(BLACK_ERROR_STR.COIN_NOT_ENOUGH);
                    return;
                }
                break;
            default:
                break;
        }

        // Each drop with a nonzero into_bag needs one slot; e.g. three drops with two bag-bound
        // ones need two empty slots.
        var IntoBagCount = 0;
        cfg.drop_ids.ForEach
        (
            dropId =>
            {
                MConfig.conf_black_market_drop drop = MConfig.Config.black_market_drop[dropId];
                if (drop.into_bag != 0)
                {
                    IntoBagCount++;
                }
            }
        );

        var emptyPad = DataMgr.bagData.GetEmptyBagItemCount();
        if (emptyPad < IntoBagCount)
        {
            UIMixedManager.GetUI<BlackMarketWindow>().SetError(BLACK_ERROR_STR.BAG_NOT_ENOUGH);
            return ;
        }

        // The request carries only the box type; no currency is deducted in this method.
        MPtBlackMarketDraw.Send(MProtocolManager.SendByteBuffer, boxType);
    }
}
