/*
 * Lists bag weapons that can start energy recovery, one RecoverItem row each with its computed
 * recovery time. Clicking a row marks it selected and opens the recovery confirm window with that
 * row's data and time text. When a weapon begins recovering, the EnergyRecoveringNew event removes
 * its row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public class WeaponEnergyScrollView : ScrollView
{
    public GameObject itemPrefab;
    private RecoverItem selectedItem;

    public override void Init()
    {
        // Init only registers the removal handler; rows are built in OnGetItems.
        RegisterEvent(EventID.EnergyRecoveringNew, OnItemAdd);
    }

    protected override void OnGetItems()
    {
        List<MPsItemInfo> weaponsInBag = DataMgr.itemData.GetAllWeaponsInBag();
        Dictionary<ulong, MPsEnergyRecoverItem> energyRecoverItems = DataMgr.energyRecoverData.items;
        itemList = new List<ClickItem>();
        foreach (var data in weaponsInBag)
        {
            int weaponEnergy = 0; //武器能量
            // Energy held by MainWeaponManager takes precedence over the energy stored on the item
            // data.
            if (MainWeaponManager.instance.energyDic.ContainsKey(data.itemKey))
            {
                weaponEnergy = MainWeaponManager.instance.energyDic[data.itemKey];
            }
            else
            {
                weaponEnergy = data.energy;
            }
            Debug.Log(weaponEnergy);
            int maxEnergy = ItemHelper.GetWeaponMaxEnergy(data.itemId, data.star);
            // A weapon is listed only if it is not already recovering, its energy is below its
            // maximum for its id and star, and its key is not in otherRecordItemList.
            if (!energyRecoverItems.ContainsKey(data.itemKey) && weaponEnergy < maxEnergy && !DataMgr.bagData.otherRecordItemList.Contains(data.itemKey))
            {
                RecoverItem item = Object.Instantiate(itemPrefab, transform).GetComponent<RecoverItem>();
                // Recovery time is derived from the current energy, item id and star, and passed
                // to the row for display.
                uint recoverSeconds = ItemHelper.GetBagWeaponRecoverTimeSeconds(weaponEnergy, data.itemId, data.star);
                item.Init(data, recoverSeconds);
                item.onSingleClickCallback += OnItemSingleClick;
                itemList.Add(item);
            }

        }
    }

    private void OnItemSingleClick(GameObject go)
    {
        // Only one row is selected at a time: the previous one is unselected first.
        if (selectedItem != null)
        {
            selectedItem.UnSelected();
        }
        var weaponItem = go.GetComponent<RecoverItem>();
        weaponItem.Selected();
        selectedItem = weaponItem;
        UIMixedManager.OpenUIWindow<WeaponEnergyRecoverConfirmWindow>(null, weaponItem.data, weaponItem.timeString);
    }

    private void OnItemAdd(params object[] args)
    {
        MPsEnergyRecoverItem data = (MPsEnergyRecoverItem)args[0];
        // Rows are matched by itemKey; the matching row is removed from itemList and its
        // GameObject destroyed.
        for (int i = 0; i < itemList.Count; i++)
        {
            
            var item = itemList[i] as RecoverItem;
            if (item.data.itemKey == data.itemKey)
            {
                itemList.RemoveAt(i);
                Destroy(item.gameObject);
            }
        }
    }
}
