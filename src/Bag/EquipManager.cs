/*
 * Shows the equipped gear as a row of slots, one spawned item under each root in itemRootArray.
 * Awake builds the slots and Start hooks their click events. UpdateEquip, called directly or
 * through OnEquipUpdate, fills slot i from the equip entry of type i + 1 and hides any slot with
 * no item. Clicking a slot opens the item tips window and, during the tutorial, raises
 * TutorialItemClick.
 */
using UnityEngine;
namespace Bag
{
    public class EquipManager : MonoBehaviour
    {
        [HideInInspector]
        public CommonItem[] itemArray;
        public GameObject[] itemRootArray = new GameObject[10];
        public GameObject commonItemPrefab;

        void Awake()
        {
            // The slot count comes from the inspector-set root array, so every root has to be
            // assigned before Awake runs.
            itemArray = new CommonItem[itemRootArray.Length];
            for (int i = 0; i < itemArray.Length; i++)
            {
                var item = Instantiate(commonItemPrefab, itemRootArray[i].transform);
                itemArray[i] = item.GetComponent<CommonItem>();
            }
        }

        void Start()
        {
            for (int i = 0; i < itemArray.Length; i++)
            {
                itemArray[i].onSingleClickCallback += OnClick;
            }
        }

        public void OnEquipUpdate(object proto)
        {
            UpdateEquip();
        }

        public void UpdateEquip()
        {
            for (int i = 0; i < itemArray.Length; i++)
            {
                // Slot indices start at 0 but equip types start at 1, so slot 2 reads EquipType 3.
                int location = i + 1;
                MPsBagItemInfo bagItemInfo = DataMgr.bagData.GetEquipInfo((EquipType)location);
                // An empty equip slot is hidden here, whereas NonEquipManager keeps empty cells
                // visible as blanks.
                if (bagItemInfo == null || bagItemInfo.itemKey == 0)
                {
                    itemArray[i].gameObject.SetActive(false);
                }
                else
                {
                    itemArray[i].gameObject.SetActive(true);
                    itemArray[i].SetData(DataMgr.itemData.GetItem(bagItemInfo.itemKey));
                }
            }
        }

        void OnClick(GameObject go)
        {
            CommonItem commonItem = go.GetComponent<CommonItem>();
            // The press position and size handed to the window are the values the clicked item
            // stored on its last pointer up.
            UIMixedManager.OpenUIWindow<TipsWindow>(null, TIPS_TYPE.BAG_ITEM_DETAILS, commonItem.data, commonItem.pressPos, commonItem.sizeData);

            if(MGameManager.instance.isInTutorial)
            {
                EventManager.CallEvent(EventID.TutorialItemClick);
            }
        }
    }
}
