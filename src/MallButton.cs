/*
 * A mall purchase button. SetData stores the item id, and a click either sends a buy request for
 * that id or shows a not-enough-diamonds message.
 */
using UnityEngine;
using UnityEngine.UI;
using MConfig;

public class MallButton : MButton
{
    int BuyId;

    private void Awake() {
        onClickUp += Execute;
    }

    public void SetData(int selLType) {
        BuyId = selLType;
    }

    void Execute(GameObject go)
    {
        bool isBuy = false;

        var enumcli2 = Config.mall_item.dic.GetEnumerator();
        while (enumcli2.MoveNext()) {
            // Buying needs the item's cost to be strictly below the diamond balance; an id with no
            // config entry also ends in the message.
            if (enumcli2.Current.Value.id == BuyId && enumcli2.Current.Value.cost < DataMgr.currencyData.diamond) {
                isBuy = true;
            }
        }
        if (isBuy) {
            MPtMallBuy.Send(BuyId);
        }
        else {
            UIMixedManager.OpenUIWindow<MessageWindow>(null, "钻石不足，请充值~");
        }
    }
}
