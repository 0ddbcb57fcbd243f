/*
 * Tracks the energy of the equipped weapon and shows it in two Texts. Energy is cached per weapon
 * key in energyDic: the first time a weapon is chosen its energy is read from item data, and after
 * that the cached value is used. Charges and refills update both the cache and item data. A
 * missing weapon, key 0, or energy of 0 or less switches to the default weapon, which shows a
 * fixed text instead of a count. Entering a dungeon or a bag weapon update re-reads the equipped
 * weapon through Init.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainWeaponManager : MMonoBehaviour
{
    /// <summary>
    /// Holds the last instance that ran Awake.
    /// </summary>
    public static MainWeaponManager instance;

    public Text numberText;
    public Text textLeftSideEnergy;

    public ulong currentKey;
    public int currentEnergy;
    public bool isDefaultWeapon;

    /// <summary>
    /// Cap for the current weapon, used only in the "current/max" text.
    /// </summary>
    private int maxEnergy;

    public Dictionary<ulong, int> energyDic = new Dictionary<ulong, int>();

    public int defaultWeaponID = 11000;

    void Awake()
    {
        instance = this;
        RegisterMsg(ProtoID.MSG_WEAPON_ENERGY_CHARGE, ChargeMainWeaponEnergy);
        RegisterEvent(EventID.EnterDungeon, OnWeaponChanged);
        RegisterEvent(EventID.BagWeaponUpdate, OnWeaponChanged);
    }

    // A dungeon's run begins or the worn weapon changed (equip, btnChangeWeapon): the manager holds the worn weapon.
    void OnWeaponChanged(params object[] args)
    {
        Init();
    }

    /// <summary>
    /// Emptying the cache makes every weapon re-read its energy from item data on its next
    /// ChangeMainWeapon.
    /// </summary>
    public void Clear()
    {
        energyDic.Clear();
        currentKey = 0;
        currentEnergy = 0;
        numberText.text = string.Format("{0}", currentEnergy);
    }

    public void Init()
    {
        MPsBagItemInfo weapon = DataMgr.bagData.GetEquipInfo(EquipType.Weapon);
        if (weapon == null || weapon.itemKey == 0)
        {
            SetDefaultWeapon();
            return;
        }

        ChangeMainWeapon(weapon.itemKey, weapon.cfgId);
    }

    /// <summary>
    /// Adds proto.charge to the current energy. If the key is cached, the new value is written to
    /// both the cache and item data. The state event fires with true only when energy goes from 0
    /// or less to above 0, for example 0 plus 3.
    /// </summary>
    public void ChargeMainWeaponEnergy(object arg)
    {
        MPtEnergyCharge proto = (MPtEnergyCharge)arg;

        int oldEnergy = currentEnergy;
        currentEnergy += proto.charge;

        if (energyDic.ContainsKey(currentKey))
        {
            energyDic[currentKey] = currentEnergy;
            DataMgr.itemData.items[currentKey].energy = (ushort)currentEnergy;
        }

        numberText.text = string.Format("{0}", currentEnergy);
        textLeftSideEnergy.text = string.Format("{0}/{1}", currentEnergy, maxEnergy);

        if (oldEnergy <= 0 && currentEnergy > 0)
        {
            EventManager.CallEvent(EventID.WeaponEnergyStateChanged, true);
        }
    }

    public void ReduceMainWeaponEnergy()
    {
    }

    public void ChangeMainWeapon(ulong itemKey, int cfgId)
    {
        if (itemKey == 0)
        {
            SetDefaultWeapon();
            return;
        }
        isDefaultWeapon = false;
        // Cached weapons keep the energy from earlier charges and refills instead of re-reading
        // item data.
        if (energyDic.ContainsKey(itemKey) )
        {
            MPsItemInfo itemInfo = DataMgr.itemData.items[itemKey];
           
            maxEnergy = ItemHelper.GetWeaponMaxEnergy(DataMgr.itemData.items[itemKey].itemId, DataMgr.itemData.items[itemKey].star);

            currentKey = itemKey;
            currentEnergy = energyDic[itemKey];

            numberText.text = string.Format("{0}", currentEnergy);
            textLeftSideEnergy.text = string.Format("{0}/{1}", currentEnergy, maxEnergy);

            // currentKey stays on this weapon even though the display falls back to the default
            // weapon.
            if (currentEnergy <= 0)
            {
                SetDefaultWeapon();
            }
        }
        else
        {
            maxEnergy = ItemHelper.GetWeaponMaxEnergy(DataMgr.itemData.items[itemKey].itemId, DataMgr.itemData.items[itemKey].star);

            currentKey = itemKey;
            currentEnergy = DataMgr.itemData.items[itemKey].energy;
            // Add only runs for keys not yet cached, so it never meets a duplicate key.
            energyDic.Add(itemKey, currentEnergy);

            if (currentEnergy > 0)
            {
                numberText.transform.parent.gameObject.SetActive(true);
                numberText.text = string.Format("{0}", currentEnergy);
                textLeftSideEnergy.text = string.Format("{0}/{1}", currentEnergy, maxEnergy);
            }
            else
            {
                SetDefaultWeapon();
            }
        }
    }

    public void SetDefaultWeapon()
    {
        isDefaultWeapon = true;
        numberText.text = string.Format("无穷大");
        textLeftSideEnergy.text = string.Format("无穷大");
    }

    public void RemoveMainWeapon()
    {
        currentKey = 0;
        currentEnergy = 0;

        numberText.text = string.Format("{0}", currentEnergy);
        // SetDefaultWeapon then replaces the 0 just written with the default text.
        SetDefaultWeapon();
    }

    public void RecoverWeaponEnergy(ulong itemKey)
    {
        // Refills only weapons that are both cached and present in item data. For the current
        // weapon, ChangeMainWeapon runs again to refresh the texts and isDefaultWeapon.
        if (energyDic.ContainsKey(itemKey) && DataMgr.itemData.items.ContainsKey(itemKey))
        {
            MPsItemInfo itemInfo = DataMgr.itemData.items[itemKey];

            int maxEnergy = ItemHelper.GetWeaponMaxEnergy(DataMgr.itemData.items[itemKey].itemId, DataMgr.itemData.items[itemKey].star);

            energyDic[itemKey] = maxEnergy;
            DataMgr.itemData.items[itemKey].energy = (ushort)maxEnergy;

            if (itemKey == currentKey)
            {
                ChangeMainWeapon(itemKey, itemInfo.itemId);
            }
        }
    }
}
