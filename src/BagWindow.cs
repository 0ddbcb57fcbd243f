/*
 * Bag window that, while open, keeps the equipment list, item list and hero attribute rows in step
 * with server messages and attribute events. OnOpen registers the handlers, refreshes both
 * managers and the attribute rows, fills name, level, class and experience from
 * DataMgr.playerData, and shows the current costume. OnClose clears isOpened and drops every
 * registration. During the tutorial, opening raises a tutorial event carrying the first weapon's
 * bag location, and closing raises another.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Bag;


public class BagWindow : UIWindowBase
{

	public bool isOpened;
	public Transform[] attrs = new Transform[8];
	/// <summary>
	/// Parallel to attrs: row i shows arrAttrType[i], so the row order in the prefab must match
	/// this order, and attrs must not hold more than these 8 entries or UpdateAttr indexes past
	/// this array.
	/// </summary>
	HeroAttr[] arrAttrType = new HeroAttr[] { HeroAttr.ATTR_HP, HeroAttr.MIN_DMG, HeroAttr.ATTR_ATK, HeroAttr.ATTR_DEF, HeroAttr.ATTR_SPD, HeroAttr.ATTR_VIT, HeroAttr.ATTR_DEX,HeroAttr.ATTR_CRI};
	public EquipManager equipManager;
	public NonEquipManager nonEquipManager;
	public Text textName;
	public Text textLv;
	public Text textJob;
	public Slider expSlider;
	public CostumeController costume;
    public Button btnClose;

    public override void OnOpen(object[] objs)
    {
        // Handlers are registered before the first refresh so updates arriving from now on reach
        // the managers; OnClose removes them all.
        RegisterMsg(ProtoID.MSG_BAG_UPDATE, nonEquipManager.OnItemUpdate);
        RegisterMsg(ProtoID.MSG_EQUIP_UPDATE, equipManager.OnEquipUpdate);
		RegisterEvent(EventID.AttrUpdate, OnAttrUpdate);
        isOpened = true;

        equipManager.UpdateEquip();
        nonEquipManager.UpdateItem();
		UpdateAttr();

        textName.text = DataMgr.playerData.playerName;
        textLv.text = string.Format("LV: {0}", DataMgr.playerData.lv);
		textJob.text = Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[DataMgr.playerData.roleId].lang_id);
		// Float division gives the bar fill, e.g. exp 50 and maxExp 200 give 0.25.
		float value = (float)DataMgr.playerData.exp / (float)DataMgr.playerData.maxExp;
		expSlider.value = value;

        costume.InitCostume(DataMgr.costumeData.currentCostumeList);
        if (MGameManager.instance.isInTutorial)
        {
            int weaponLocation = nonEquipManager.GetFirstWeaponLocation();
            EventManager.CallEvent(EventID.TutorialBagOpen, weaponLocation);
        }

    }

	public override void OnClose()
	{
		isOpened = false;
        RemoveAllEventAndMsg();
        if (MGameManager.instance.isInTutorial)
        {
            EventManager.CallEvent(EventID.TutorialBagClose);
        }
    }

	private void OnAttrUpdate(params object[] args)
	{
		UpdateAttr();
	}

	private void UpdateAttr()
	{
		// Each row's value text is at "Text (1)/Text" and its label at "Text (1)", both looked up
		// by path, so renaming those children breaks the refresh.
		for (int i = 0; i < attrs.Length; i++)
		{
			HeroAttr type = arrAttrType[i];
            // The damage row shows a range built from the final minimum and maximum, e.g. "12-30",
            // instead of a single attribute value.
            if (type == HeroAttr.MIN_DMG)
            {
                attrs[i].Find("Text (1)/Text").GetComponent<Text>().text = DataMgr.playerData.finalMinDamage.ToString() + "-" + DataMgr.playerData.finalMaxDamage.ToString();
            }
            else
            {
                attrs[i].Find("Text (1)/Text").GetComponent<Text>().text = DataMgr.playerData.GetAttr(type).ToString();
            }
		    // Labels come from fixed keys in the language_cn table; the MIN_DMG row keeps whatever
		    // label the prefab has.
		    switch (type)
		    {
		        case HeroAttr.ATTR_HP:
		            attrs[i].Find("Text (1)").GetComponent<Text>().text = MConfig.Config.language_cn.dic[1028]
		                .text;
		            break;
		        case HeroAttr.ATTR_ATK:
		            attrs[i].Find("Text (1)").GetComponent<Text>().text = MConfig.Config.language_cn.dic[1030]
		                .text;
		            break;
		        case HeroAttr.ATTR_DEF:
		            attrs[i].Find("Text (1)").GetComponent<Text>().text = MConfig.Config.language_cn.dic[1029]
		                .text;
		            break;
		        case HeroAttr.ATTR_SPD:
		            attrs[i].Find("Text (1)").GetComponent<Text>().text = MConfig.Config.language_cn.dic[1031]
		                .text;
		            break;
		        case HeroAttr.ATTR_VIT:
		            attrs[i].Find("Text (1)").GetComponent<Text>().text = MConfig.Config.language_cn.dic[1033]
		                .text;
		            break;
		        case HeroAttr.ATTR_DEX:
		            attrs[i].Find("Text (1)").GetComponent<Text>().text = MConfig.Config.language_cn.dic[1032]
		                .text;
		            break;
		        case HeroAttr.ATTR_CRI:
		            attrs[i].Find("Text (1)").GetComponent<Text>().text = MConfig.Config.language_cn.dic[1034]
		                .text;
		            break;
		        case HeroAttr.MIN_DMG:
		            break;
		        default:
		            break;
		    }
		}
	}

    public void OnClickClose()
    {
        UIMixedManager.CloseUIWindow(this);
    }
}
