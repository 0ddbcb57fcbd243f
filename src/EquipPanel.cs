/*
 * Shows one chosen item beside three equip slots and sends an equip request when the player taps a
 * slot's button. Awake builds one item view under itemRoot and one under each slot transform, and
 * hooks every equip button to OnEquipClick. SetData must run before any click: it stores the item
 * and its config, and the item's type decides whether the slots show weapon or exclusive
 * equipment. OnEquipClick uses that stored type to route the button's param to EquipWeapon or
 * EquipSkill, which check the slot, send the request and close the tips window.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipPanel : MonoBehaviour
{
    public Transform itemRoot;
    /// <summary>
    /// View of the item being equipped; it is created once in Awake and refilled by each SetData
    /// call.
    /// </summary>
    private CommonItem item;
    /// <summary>
    /// One display view per slot, showing what is equipped there now; Awake sizes it from
    /// slotArray.
    /// </summary>
    private CommonItem[] candidateItemArray;
    /// <summary>
    /// Public, but SetData overwrites it from config, and OnEquipClick routes on it.
    /// </summary>
    public ItemType itemType;
    public Text titleText;

    public Transform[] slotArray = new Transform[3];
    /// <summary>
    /// Awake indexes btnEquips with the same index as slotArray, so this array needs at least as
    /// many entries as slotArray has.
    /// </summary>
    public MButton[] btnEquips = new MButton[3];
    private MPsItemInfo itemServerInfo;
    private MConfig.conf_item itemCfgInfo;

    private void Awake()
    {
        GameObject itemObj = GameObject.Instantiate(PrefabManager.instance.commonItemPrefab, itemRoot);
        item = itemObj.GetComponent<CommonItem>();

        candidateItemArray = new CommonItem[slotArray.Length];
        for (int i = 0; i < slotArray.Length; i++)
        {
            itemObj = GameObject.Instantiate(PrefabManager.instance.commonItemPrefab, slotArray[i]);
            candidateItemArray[i] = itemObj.GetComponent<CommonItem>();
            // Slot views only display items; the equip buttons handle taps.
            candidateItemArray[i].canClick = false;

            // Subscribed only in Awake, so each button gets the handler once, however often
            // SetData runs.
            btnEquips[i].onClickUp += OnEquipClick;
        }
    }

    public void SetData(MPsItemInfo itemServerInfo, MConfig.conf_item itemCfgInfo)
    {
        this.itemServerInfo = itemServerInfo;
        this.itemCfgInfo = itemCfgInfo;
        item.SetData(itemServerInfo);
        // For any type other than weapon or exclusive, the switch below matches nothing, so all
        // slot views stay hidden, the title keeps its old text and clicks send nothing.
        itemType = (ItemType)itemCfgInfo.type;

        // Hiding every view first keeps an item shown by an earlier SetData call from staying
        // visible in a slot that is now empty.
        foreach (CommonItem tmpItem in candidateItemArray)
        {
            tmpItem.gameObject.SetActive(false);
        }

        switch (itemType)
        {
            case ItemType.ITEM_TYPE_WEAPON:
                titleText.text = "装备武器";
                // Views 0, 1 and 2 map to Weapon, Weapon1 and Weapon2. A slot is shown only when
                // its equip info exists and has a nonzero itemKey; a zero key counts as empty.
                MPsBagItemInfo equipItemInfo = DataMgr.bagData.GetEquipInfo(EquipType.Weapon);
                if (equipItemInfo != null && equipItemInfo.itemKey != 0)
                {
                    MPsItemInfo candidateItemInfo = DataMgr.itemData.GetItem(equipItemInfo.itemKey);
                    candidateItemArray[0].gameObject.SetActive(true);
                    candidateItemArray[0].SetData(candidateItemInfo);
                    candidateItemArray[0].canClick = false;
                    // With raycastTarget off, this view's Image does not catch pointer events.
                    candidateItemArray[0].gameObject.GetComponent<Image>().raycastTarget = false;
                }

                equipItemInfo = DataMgr.bagData.GetEquipInfo(EquipType.Weapon1);
                if (equipItemInfo != null && equipItemInfo.itemKey != 0)
                {
                    MPsItemInfo candidateItemInfo = DataMgr.itemData.GetItem(equipItemInfo.itemKey);
                    candidateItemArray[1].gameObject.SetActive(true);
                    candidateItemArray[1].SetData(candidateItemInfo);
                    candidateItemArray[1].canClick = false;
                    candidateItemArray[1].gameObject.GetComponent<Image>().raycastTarget = false;
                }

                equipItemInfo = DataMgr.bagData.GetEquipInfo(EquipType.Weapon2);
                if (equipItemInfo != null && equipItemInfo.itemKey != 0)
                {
                    MPsItemInfo candidateItemInfo = DataMgr.itemData.GetItem(equipItemInfo.itemKey);
                    candidateItemArray[2].gameObject.SetActive(true);
                    candidateItemArray[2].SetData(candidateItemInfo);
                    candidateItemArray[2].canClick = false;
                    candidateItemArray[2].gameObject.GetComponent<Image>().raycastTarget = false;
                }
                break;
            case ItemType.ITEM_TYPE_EXCLUSIVE:
                titleText.text = "装备技能";
                // Same per-slot pattern as the weapon case, using the Exclusive, Exclusive1 and
                // Exclusive2 slots.
                equipItemInfo = DataMgr.bagData.GetEquipInfo(EquipType.Exclusive);
                if (equipItemInfo != null && equipItemInfo.itemKey != 0)
                {
                    MPsItemInfo candidateItemInfo = DataMgr.itemData.GetItem(equipItemInfo.itemKey);
                    candidateItemArray[0].gameObject.SetActive(true);
                    candidateItemArray[0].SetData(candidateItemInfo);
                    candidateItemArray[0].canClick = false;
                    candidateItemArray[0].gameObject.GetComponent<Image>().raycastTarget = false;
                }

                equipItemInfo = DataMgr.bagData.GetEquipInfo(EquipType.Exclusive1);
                if (equipItemInfo != null && equipItemInfo.itemKey != 0)
                {
                    MPsItemInfo candidateItemInfo = DataMgr.itemData.GetItem(equipItemInfo.itemKey);
                    candidateItemArray[1].gameObject.SetActive(true);
                    candidateItemArray[1].SetData(candidateItemInfo);
                    candidateItemArray[1].canClick = false;
                    candidateItemArray[1].gameObject.GetComponent<Image>().raycastTarget = false;
                }

                equipItemInfo = DataMgr.bagData.GetEquipInfo(EquipType.Exclusive2);
                if (equipItemInfo != null && equipItemInfo.itemKey != 0)
                {
                    MPsItemInfo candidateItemInfo = DataMgr.itemData.GetItem(equipItemInfo.itemKey);
                    candidateItemArray[2].gameObject.SetActive(true);
                    candidateItemArray[2].SetData(candidateItemInfo);
                    candidateItemArray[2].canClick = false;
                    candidateItemArray[2].gameObject.GetComponent<Image>().raycastTarget = false;
                }
                break;
        }
    }

    public void OnEquipClick(GameObject o)
    {
        // The button's param names the target slot as 1, 2 or 3. Any other value matches no case
        // below, and nothing is sent.
        MButton btn = o.GetComponent<MButton>();
        switch (itemType)
        {
            case ItemType.ITEM_TYPE_WEAPON:
                // Uses the item stored by SetData, not anything carried by the clicked button.
                EquipWeapon(btn.param, itemServerInfo);
                break;
            case ItemType.ITEM_TYPE_EXCLUSIVE:
                EquipSkill(btn.param, itemServerInfo);
                break;
        }
    }

    private void EquipWeapon(int location, MPsItemInfo itemServerInfo)
    {
        switch (location)
        {
            case 1:
                // If the item id is not positive or the item cannot go into this slot type,
                // nothing is sent and the tips window stays open.
                if (itemServerInfo.itemId > 0 && BagData.CanEquipToType(itemServerInfo.itemId, EquipType.Weapon))
                {
                    // The item's current bag location goes out as the second value, after the
                    // target slot number.
                    int currentLocation = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                    // The slot number sent is not the param itself: params 1, 2 and 3 send 1, 9
                    // and 10. For example, a tap on the button with param 2 sends 9 together with
                    // the item's current location.
                    MPtEquip.Send(MProtocolManager.SendByteBuffer, 1, currentLocation);
                    // The window closes right after sending, without waiting for the server's
                    // reply.
                    UIMixedManager.CloseUIWindow<TipsWindow>();
                }
                break;
            case 2:
                if (itemServerInfo.itemId > 0 && BagData.CanEquipToType(itemServerInfo.itemId, EquipType.Weapon1))
                {
                    int currentLocation = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                    MPtEquip.Send(MProtocolManager.SendByteBuffer, 9, currentLocation);
                    UIMixedManager.CloseUIWindow<TipsWindow>();
                }
                break;
            case 3:
                if (itemServerInfo.itemId > 0 && BagData.CanEquipToType(itemServerInfo.itemId, EquipType.Weapon2))
                {
                    int currentLocation = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                    MPtEquip.Send(MProtocolManager.SendByteBuffer, 10, currentLocation);
                    UIMixedManager.CloseUIWindow<TipsWindow>();
                }
                break;
        }
    }

    private void EquipSkill(int location, MPsItemInfo itemServerInfo)
    {
        switch (location)
        {
            case 1:
                // Same checks and flow as EquipWeapon, but against the exclusive slot types.
                if (itemServerInfo.itemId > 0 && BagData.CanEquipToType(itemServerInfo.itemId, EquipType.Exclusive))
                {
                    int currentLocation = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                    // Params 1, 2 and 3 send slot numbers 2, 7 and 8; for example, param 3 sends
                    // 8.
                    MPtEquip.Send(MProtocolManager.SendByteBuffer, 2, currentLocation);
                    UIMixedManager.CloseUIWindow<TipsWindow>();
                }
                break;
            case 2:
                if (itemServerInfo.itemId > 0 && BagData.CanEquipToType(itemServerInfo.itemId, EquipType.Exclusive1))
                {
                    int currentLocation = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                    MPtEquip.Send(MProtocolManager.SendByteBuffer, 7, currentLocation);
                    UIMixedManager.CloseUIWindow<TipsWindow>();
                }
                break;
            case 3:
                if (itemServerInfo.itemId > 0 && BagData.CanEquipToType(itemServerInfo.itemId, EquipType.Exclusive2))
                {
                    int currentLocation = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                    MPtEquip.Send(MProtocolManager.SendByteBuffer, 8, currentLocation);
                    UIMixedManager.CloseUIWindow<TipsWindow>();
                }
                break;
        }
    }


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
