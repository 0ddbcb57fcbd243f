/*
 * Shows what enhancing or evolving the item selected in weaponView or skillView costs in gold,
 * stone or skill pages, and sends the request when btn is released. Assigning type runs SetType,
 * which stores the mode and redraws the panel. ShowWeaponCost and ShowSkillCost cache the costs in
 * fields that OnBtnClick later compares with DataMgr.currencyData. The level and star rules are
 * applied twice: once to set the tip, button text and enabled state, and again in OnBtnClick to
 * choose between an enhance request and an evolve request.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmithCostView : MonoBehaviour
{
    public SmithWeaponView weaponView;
    public SmithSkillView skillView;

    public GameObject coinCell;
    public GameObject stoneCell;
    public GameObject otherCell;
    public Text costTipText;
    public Text ownCoinText;
    public Text costCoinText;
    public Text ownStoneText;
    public Text costStoneText;
    public Image otherIcon;
    public Text otherOwnText;
    public Text otherCostText;

    public MButton btn;

    public Animator enhanceAnimator;
    public Animator evolveAnimator;

    SmithCostViewType _type;
    /// <summary>
    /// The setter redraws every time, even when the value is unchanged.
    /// </summary>
    public SmithCostViewType type
    {
        get
        {
            return _type;
        }
        set
        {
            SetType(value);
        }
    }

    /// <summary>
    /// These are the costs cached by the last ShowWeaponCost or ShowSkillCost call and read by
    /// OnBtnClick; they stay 0 until the first draw.
    /// </summary>
    int weaponCostGold;
    int weaponCostStone;
    int skillCostGold;
    int skillCostStone;

    void Start()
    {
        btn.onClickUp += OnBtnClick;
    }

    void OnBtnClick(GameObject go)
    {
        // Weapon costs are recomputed before the checks below. Skill costs are used as cached by
        // the last ShowSkillCost call.
        Refresh();
        switch (_type)
        {
            case SmithCostViewType.Weapon:
                // A weapon above star 4 or at level 30 or more sends nothing; ShowWeaponCost
                // disables the button in that case.
                if (weaponView.selectedItem.data != null && weaponView.selectedItem.data.star <= 4 && weaponView.selectedItem.data.lv < 30)
                {
                    // The level cap is (star + 2) * 5, so star 0 gives 10, star 3 gives 25 and
                    // star 4 gives 30. Below the cap the item is enhanced, and at or above it the
                    // item is evolved. Because level 30 is excluded above, a star-4 weapon is only
                    // ever enhanced.
                    int maxLevel = (weaponView.selectedItem.data.star + 2) * 5;
                    if (weaponView.selectedItem.data.lv < maxLevel)
                    {
                        if (DataMgr.currencyData.gold >= weaponCostGold && DataMgr.currencyData.stone >= weaponCostStone)
                        {
                            // The callback, which triggers weaponView's enhance animation, is
                            // handed to Send rather than run here.
                            MPtItemEnhance.Send(weaponView.selectedItem.data.itemKey, () =>
                            {
                                weaponView.enhanceAnimator.SetTrigger("show");
                            });
                        }
                        else
                        {
                            UIMixedManager.OpenUIWindow<MessageWindow>(null, "红石或金币数量不足");
                        }
                    }
                    else
                    {
                        if (DataMgr.currencyData.gold >= weaponCostGold && DataMgr.currencyData.stone >= weaponCostStone)
                        {
                            MPtItemEvolve.Send(weaponView.selectedItem.data.itemKey, () =>
                            {
                                weaponView.ShowEvolveAnimation();
                            });
                        }
                        else
                        {
                            UIMixedManager.OpenUIWindow<MessageWindow>(null, "红石或金币数量不足");
                        }
                    }
                }
                break;
            case SmithCostViewType.Skill:
                // A skill evolves only below star 4 with enough gold and stone. Skill pages are
                // checked only through ShowSkillCost's button state.
                if (skillView.selectedItemData.star < 4)
                {
                    if (DataMgr.currencyData.gold >= skillCostGold && DataMgr.currencyData.stone >= skillCostStone)
                    {
                        MPtItemEvolve.Send(skillView.selectedItemData.itemKey, () =>
                        {
                            skillView.ShowEvolveAnimation();
                        });
                    }
                    else
                    {
                        UIMixedManager.OpenUIWindow<MessageWindow>(null, "红石或金币数量不足");
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A null selection shows a zero-cost placeholder with the button disabled; otherwise the
    /// matching cost view is drawn.
    /// </summary>
    void SetType(SmithCostViewType t)
    {
        _type = t;
        switch (_type)
        {
            case SmithCostViewType.Weapon:
                if (weaponView.selectedItem.data == null)
                {
                    ShowNoItemCost();
                }
                else
                {
                    ShowWeaponCost();
                }
                break;
            case SmithCostViewType.Skill:
                if (skillView.selectedItemData == null)
                {
                    ShowNoItemSkillCost();
                }
                else
                {
                    ShowSkillCost();
                }
                break;
            default:
                break;
        }
    }

    public void Refresh()
    {
        switch (_type)
        {
            case SmithCostViewType.Weapon:
                // Checks the selected item and its data; Refresh has no skill branch.
                if (weaponView.selectedItem == null || weaponView.selectedItem.data == null)
                {
                    ShowNoItemCost();
                }
                else
                {
                    ShowWeaponCost();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows zero costs but leaves the cell visibility set by the last cost view.
    /// </summary>
    void ShowNoItemCost()
    {
        costTipText.text = "请选择武器";
        ownCoinText.text = DataMgr.currencyData.gold + "";
        costCoinText.text = "0";
        ownStoneText.text = DataMgr.currencyData.stone + "";
        costStoneText.text = "0";

        btn.Disable();
    }

    void ShowWeaponCost()
    {
        otherCell.SetActive(false);
        stoneCell.SetActive(true);

        // GetCost returns a dictionary in which key 1 is read as gold and key 2 as stone; a
        // missing key counts as a cost of 0.
        var dic = ItemHelper.GetCost(weaponView.selectedItem.data);
        if (dic.ContainsKey(1))
        {
            weaponCostGold = dic[1];
        }
        else
        {
            weaponCostGold = 0;
        }
        if (dic.ContainsKey(2))
        {
            weaponCostStone = dic[2];
        }
        else
        {
            weaponCostStone = 0;
        }
        ownCoinText.text = DataMgr.currencyData.gold + "";
        costCoinText.text = weaponCostGold + "";
        ownStoneText.text = DataMgr.currencyData.stone + "";
        costStoneText.text = weaponCostStone + "";

        // Star 3 at level 25 reaches its cap of 25 and offers evolve, while star 3 at level 20
        // offers enhance. Star 5, or level 30, shows the maxed tip and disables the button.
        if (weaponView.selectedItem.data.star <= 4 && weaponView.selectedItem.data.lv < 30)
        {
            int maxLevel = (weaponView.selectedItem.data.star + 2) * 5;
            if (weaponView.selectedItem.data.lv < maxLevel)
            {
                costTipText.text = "确定强化武器吗？";
                btn.SetText("强化");
            }
            else
            {
                costTipText.text = "确定进化武器吗？";
                btn.SetText("进化");
            }
            btn.Enable();
        }
        else
        {
            costTipText.text = "武器已最强，不能再继续强化。";
            btn.Disable();
        }
    }

    void ShowNoItemSkillCost()
    {
        costTipText.text = "请选择技能书";
        ownCoinText.text = DataMgr.currencyData.gold + "";
        costCoinText.text = "0";
        ownStoneText.text = DataMgr.currencyData.stone + "";
        costStoneText.text = "0";

        btn.Disable();
    }

    void ShowSkillCost()
    {
        // Skills swap the stone cell for the other cell, which shows skill pages owned and needed.
        stoneCell.SetActive(false);
        otherCell.SetActive(true);
        btn.SetText("进化");

        if (skillView.selectedItemData.star < 4)
        {
            var dic = ItemHelper.GetCost(skillView.selectedItemData);
            if (dic.ContainsKey(1))
            {
                skillCostGold = dic[1];
            }
            else
            {
                skillCostGold = 0;
            }
            if (dic.ContainsKey(2))
            {
                skillCostStone = dic[2];
            }
            else
            {
                skillCostStone = 0;
            }
            ownCoinText.text = DataMgr.currencyData.gold + "";
            costCoinText.text = skillCostGold + "";
            int hasPage = DataMgr.currencyData.skill_page;
            otherOwnText.text = hasPage + "";
            // Pages needed come from the skill_upgrade_cost entry at index star, so stars 0 to 3
            // read entries 0 to 3.
            int costPage = MConfig.Config.skill_upgrade_cost[skillView.selectedItemData.star].book;
            otherCostText.text = costPage + "";
            costTipText.text = "确定进化技能吗？";
            // Only the page count gates the button here; gold and stone are checked on click.
            if (costPage <= hasPage)
            {
                btn.Enable();
            }
            else
            {
                btn.Disable();
            }
        }
        else
        {
            costTipText.text = "技能已最强，不能再继续强化。";
            ownCoinText.text = DataMgr.currencyData.gold + "";
            costCoinText.text = "0";
            // Shows the bag count of this itemId minus one, clamped at zero: 3 copies show 2, and
            // 0 copies show 0.
            int count = Mathf.Max(DataMgr.bagData.GetItemCountInBag(skillView.selectedItemData.itemId) - 1, 0);
            otherOwnText.text = count + "";
            otherCostText.text = "0";
            btn.Disable();
        }
    }
}
