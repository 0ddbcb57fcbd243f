/*
 * Fills in one mall entry's title, description, price and icon, and hands the item id to its buy
 * button so a click buys that entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class MallItem : MonoBehaviour {

    public Text textTitle;
    public Image iconTreasure;
    public Text textContent;
    public MallButton btnMall;
    public Text buyPrice;

    public void SetDate(string textTitle,int iconID,string content,int sellType,int price) {
        this.textTitle.text = textTitle;
        iconTreasure.sprite = ResourceManager.LoadPngFromBundle("icon_gold", iconID) as Sprite;
        iconTreasure.SetNativeSize();
        textContent.text = content;
        btnMall.SetData(sellType);
        buyPrice.text = price.ToString();
    }

}
