/*
 * Confirms sending a weapon into energy recovery. OnOpen takes the weapon's item info and a time
 * string, and shows the item, its current and maximum energy and the time. Confirm sends the
 * weapon to location 0, by an equip message if it is equipped or a location change otherwise, then
 * requests recovery by item key. It closes both this window and WeaponEnergyRecoverWindow.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponEnergyRecoverConfirmWindow : UIWindowBase
{
    public MButton btnBg;
    public MButton btnClose;
    public MButton btnCancel;
    public MButton btnPay;
    public MButton btnConfirm;

    public Transform itemRoot;
    public CommonItem commonItem;
    public Text txtEnergy;
    public Text txtEnergyMax;
    public Text txtTime;
    public Text txtPayCost;

    MPsItemInfo item;

    // Start is called before the first frame update
    void Start()
    {
        btnClose.onClickUp += OnCloseClick;
        btnCancel.onClickUp += OnCloseClick;
        btnPay.onClickUp += OnPay;
        btnPay.needScaleDown = false;
        // The background reacts on press rather than release, and its handler takes no argument.
        btnBg.onClickDown += OnBgClose;
        btnConfirm.onClickUp += OnConfirm;
    }

    public override void OnOpen(object[] objs)
    {
        MPsItemInfo item = (MPsItemInfo)objs[0];
        string time = (string)objs[1];

        this.item = item;
        // The item cell is created once under itemRoot and reused on later openings.
        if(itemRoot.childCount == 0)
        {
            commonItem = GameObject.Instantiate(PrefabManager.instance.commonItemPrefab, itemRoot).GetComponent<CommonItem>();
        }

        commonItem.SetData(item);
        // Clicks and raycasts are turned off so the preview cell neither reacts nor blocks input.
        commonItem.canClick = false;
        commonItem.GetComponent<Image>().raycastTarget = false;

        int energy = 0;
        // Energy cached in MainWeaponManager for this item key takes precedence over the value
        // carried in the item info.
        if (MainWeaponManager.instance.energyDic.ContainsKey(item.itemKey))
        {
            energy = MainWeaponManager.instance.energyDic[item.itemKey];
        }
        else
        {
            energy = item.energy;
        }

        txtEnergy.text = energy.ToString();

        // The maximum depends on both the item id and the star count.
        int maxEnegery = ItemHelper.GetWeaponMaxEnergy(item.itemId, item.star);
        txtEnergyMax.text = maxEnegery.ToString();

        txtTime.text = time;
        txtPayCost.text = "制作中";
    }

    void OnCloseClick(GameObject go)
    {
        UIMixedManager.CloseUIWindow(this);
    }

    void OnBgClose()
    {
        UIMixedManager.CloseUIWindow(this);
    }

    void OnPay(GameObject go)
    {

    }

    void OnConfirm(GameObject go)
    {
        var items = DataMgr.energyRecoverData.items;
        // At most eight items can recover at once; at eight, confirm does nothing and the window
        // stays open.
        if (items.Count >= 8) return;
        int location = DataMgr.bagData.GetItemLocation(item.itemKey);
        // A location of 0 counts as not in the bag: no messages are sent, but both windows still
        // close.
        if (location != 0)
        {

            // Both messages target location 0 and are sent before the recovery request.
            if (DataMgr.bagData.IsWeaponEquipped(item.itemKey))
            {
                MPtEquip.Send(MProtocolManager.SendByteBuffer, location, 0);
            }
            else
            {
                MPtChangeItemLocation.Send(MProtocolManager.SendByteBuffer, location, 0);
            }

            MPtEnergyRecoverNew.Send(MProtocolManager.SendByteBuffer, item.itemKey);

        }

        UIMixedManager.CloseUIWindow(this);
        UIMixedManager.CloseUIWindow<WeaponEnergyRecoverWindow>();
        
    }

}
