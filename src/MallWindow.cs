/*
 * Start builds the mall list once, with one MallItem per config entry under contentTransform. It
 * then shows the player's gold and diamonds and refreshes them whenever a currency-change event
 * fires.
 */
using MConfig;
using UnityEngine;
using UnityEngine.UI;

public class MallWindow : UIWindowBase {

    public MButton btnClose;
    public Transform contentTransform;
    public Text textDiamond;
    public Text textGold;

    private void Start() {

        var mallDate = Config.mall_item.dic;

        btnClose.onClickUp += Exit;
        var enumcli = mallDate.GetEnumerator();
        while (enumcli.MoveNext()) {

            // Items are created only here, so the list reflects the config as it stood when the
            // window first started.
            MallItem item = Instantiate(PrefabManager.instance.mallItemPrefab, contentTransform).GetComponent<MallItem>();

            string textTitle = enumcli.Current.Value.title;
            int iconID = enumcli.Current.Value.iconId;
            string content = enumcli.Current.Value.describe;
            int sellType = enumcli.Current.Value.id;
            int price = enumcli.Current.Value.cost;

            item.SetDate(textTitle, iconID, content, sellType, price);
        }

        RegisterEvent(EventID.CurrencyChange, OnGoldChange);
        // This direct call shows the balances before the first currency event arrives.
        OnGoldChange(null);
    }

    private void Exit(GameObject go) {
        UIMixedManager.CloseUIWindow(this);
    }

    private void OnGoldChange(params object[] args) {
        textGold.text = DataMgr.currencyData.gold.ToString();
        textDiamond.text = DataMgr.currencyData.diamond.ToString();
    }
}
