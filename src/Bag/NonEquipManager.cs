/*
 * Shows a fixed-size grid of bag cells. Awake clears the prefab's children and spawns ItemCountMax
 * cells, and Start hooks their clicks. UpdateItem, called directly or through OnItemUpdate, fills
 * cell i from bag location i + 1 and blanks it when that location is empty. GetFirstWeaponLocation
 * scans the same locations for the first weapon.
 */
using UnityEngine;
using System.Linq;

namespace Bag
{
    public class NonEquipManager : MonoBehaviour
    {
        public CommonItem[] itemArray;
        public GameObject commonItemPrefab;
        public int ItemCountMax = 12;

        void Awake()
        {
            // 销毁所有子节点
            foreach (var child in transform.Cast<Transform>().ToList())
            {
                // The children are copied to a list first so that destroying them does not disturb
                // the Transform enumeration.
                Destroy(child.gameObject);
            }

            // The grid size follows ItemCountMax, which defaults to 12, not the number of children
            // that were just cleared.
            itemArray = new CommonItem[ItemCountMax];
            // 根据所需格子数初始化格子
            for (int i = 0; i < itemArray.Length; i++)
            {
                var item = Instantiate(commonItemPrefab, transform);
                itemArray[i] = item.GetComponent<CommonItem>();
            }
        }

        void Start()
        {
            // 添加出现详细信息面板的回调
            for (int i = 0; i < itemArray.Length; i++)
            {
                itemArray[i].onSingleClickCallback += OnClick;
            }
        }

        // 仓库更新刷新本界面
        public void OnItemUpdate(object proto)
        {
            UpdateItem();
        }

        // 刷新本界面
        public void UpdateItem()
        {
            for (int i = 0; i < itemArray.Length; i++)
            {
                // Bag locations are 1-based, so cell 0 shows location 1.
                int location = i + 1;
                MPsBagItemInfo bagItemInfo = DataMgr.bagData.GetBagItem(location);
                // A null entry and an itemKey of 0 both count as empty.
                if (bagItemInfo == null || bagItemInfo.itemKey == 0)
                {
                    // The cell stays visible as a blank, and its cannot-equip marker and element
                    // icon are switched off so nothing from a previous item remains.
                    itemArray[i].SetBlank();
                    itemArray[i].cannotEquip.SetActive(false);
                    itemArray[i].imgElementAttri.gameObject.SetActive(false);
                }
                else
                {
                    itemArray[i].SetData(DataMgr.itemData.GetItem(bagItemInfo.itemKey));
                }
            }
        }

        void OnClick(GameObject go)
        {
            CommonItem commonItem = go.GetComponent<CommonItem>();
            UIMixedManager.OpenUIWindow<TipsWindow>(null, TIPS_TYPE.BAG_ITEM_DETAILS, commonItem.data, commonItem.pressPos, commonItem.sizeData);


            if(MGameManager.instance.isInTutorial)
            {
                EventManager.CallEvent(EventID.TutorialItemClick);
            }
        }

        /// <summary>
        /// Returns the 1-based location of the first weapon, or 0 when none is found. For example,
        /// a weapon in cell index 3 and none before it gives 4. Only the first ItemCountMax
        /// locations are checked, and the itemKey-zero test used by UpdateItem is not applied.
        /// </summary>
        public int GetFirstWeaponLocation()
        {
            for(int i = 0; i < itemArray.Length; ++i)
            {
                int location = i + 1;
                MPsBagItemInfo bagItemInfo = DataMgr.bagData.GetBagItem(location);
                if(bagItemInfo != null && ItemHelper.IsWeapon(bagItemInfo.cfgId))
                {
                    return location;
                }
            }
            return 0;
        }
    }
}
