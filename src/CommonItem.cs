/*
 * Shows one item in a UI slot: its icon, quality frame, stars, level, element badge and equipped
 * mark. SetData is the entry point. It stores the item, reads its config row by itemId and runs
 * the private setters, and the item's type decides which of stars, level and energy are shown. A
 * role check against the config's equip_class list drives cannotEquip. SetBlank hides the visuals
 * and turns clicking off.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// This prefab is only used for showing weapon current info.
/// </summary>
public class CommonItem : ClickItem
{
    public Image imgIcon;
    public Transform starRoot;
	public Image imgQuality;
	public Image imgElementAttri;
	//weapon's LV
	public Text txtLv;
    public GameObject equipMark;
    public GameObject selectedFrame;
    public Slider sliderEnergy;
    public GameObject cannotEquip;

    public bool isWeapon;
    public bool isSkill;
    public GameObject starPrefab;
	/// <summary>
	/// Indexed by quality minus one, so qualities 1 to 4 use elements 0 to 3.
	/// </summary>
	public Sprite[] qualitySprites=new Sprite[4];
    /// <summary>
    /// The setter copies the value onto selectedFrame's active state, so selectedFrame must be
    /// assigned.
    /// </summary>
    public bool isSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            _isSelected = value;
            if (_isSelected) selectedFrame.SetActive(true);
            else
                selectedFrame.SetActive(false);
        }
    }
    //是否选中
    bool _isSelected = false;

    //装备数据
    private MPsItemInfo _data;
    //装备数据
    public MPsItemInfo data
    {
        get
        {
            return _data;
        }
        // Assigning here runs SetData with no role id, so the equip check uses the player's own
        // role.
        set
        {
            SetData(value);
        }
    }

    public void SetBlank()
    {
        _data = null;
        imgIcon.enabled = false;
        imgQuality.enabled = false;
        txtLv.enabled = false;
        sliderEnergy.gameObject.SetActive(false);
        starRoot.gameObject.SetActive(false);
        equipMark.gameObject.SetActive(false);
        canClick = false;
    }

    /// <summary>
    /// Sets the data. 
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="roldID">Role ID</param>
    public void SetData(MPsItemInfo data, int? roldID=null)
    {

        _data = data;

        // A null item only clears the stored reference and leaves the slot showing what it showed
        // before; SetBlank is the call that empties it visually.
        if (data == null)
        {
            return;
        }

        canClick = true; 
		// The element badge is hidden up front, and only the weapon and exclusive branches turn it
		// back on through SetElementAttribute.
		imgElementAttri.gameObject.SetActive (false);

		int itemID = data.itemId;
		ulong uid = data.itemKey;

		// itemId must have a row in the item config, and that row's icon value is the id passed to
		// the sprite lookup.
		SetIcon (MConfig.Config.item [itemID].icon);
		SetQuality (itemID,uid);
        SetEquipMark(uid);

        //如果是武器
        if (data.type == (int)ItemType.ITEM_TYPE_WEAPON)
        {

            // Weapons show stars, level and energy, in addition to the element badge.
            starRoot.gameObject.SetActive(true);
            txtLv.gameObject.SetActive(true);
            sliderEnergy.gameObject.SetActive(true);

            SetStar(data.star);
            SetLv(data.lv);
            SetEnergy(itemID,data.energy);
			SetElementAttribute ();


        }
        else if (data.type == (int)ItemType.ITEM_TYPE_EXCLUSIVE)
        {

            // Exclusive items show stars and the element badge but no level or energy.
            starRoot.gameObject.SetActive(true);
            txtLv.gameObject.SetActive(false);
            sliderEnergy.gameObject.SetActive(false);

            SetStar(data.star);
			SetElementAttribute ();

        }
        else if (data.type >= (int)ItemType.ITEM_TYPE_CLOTH_1 && 
			data.type <= (int)ItemType.ITEM_TYPE_MANTLE)
        {
            //如果是时装
            txtLv.gameObject.SetActive(true);
            // The cloth-to-mantle check is an inclusive numeric range over the enum values, so
            // every type that falls between those two values shows only its level.
            starRoot.gameObject.SetActive(false);
            sliderEnergy.gameObject.SetActive(false);
            SetLv(data.lv);
        }
        else
        {
            // Any other type shows none of stars, level and energy.
            starRoot.gameObject.SetActive(false);
            txtLv.gameObject.SetActive(false);
            sliderEnergy.gameObject.SetActive(false);
        }


        // An explicit role id overrides the player's; for example, equip_class {1, 3} with role 2
        // finds no match, and cannotEquip is shown.
        int _playerJob=roldID.HasValue ? roldID.Value:DataMgr.playerData.roleId;
		bool IsCharacterMatchJob=MConfig.Config.item[data.itemId].equip_class.Any((int itemJob) => { 
			return itemJob == _playerJob;});

        sliderEnergy.gameObject.SetActive(false);

        // cannotEquip is optional; without it the role result is computed but not displayed.
        if (cannotEquip != null)
        {

            cannotEquip.SetActive(!IsCharacterMatchJob);

        }

    }

	private void SetElementAttribute ()
    {
		// The element is read from the weapon table by itemId, so exclusive items need a row there
		// too; an element of 0 means no badge, and any other value picks the badge sprite.
		int element=MConfig.Config.item_weapon[data.itemId].element;
        if (element != 0)
		{
			imgElementAttri.gameObject.SetActive (true);
			imgElementAttri.sprite = ResourceManager.LoadPngFromBundle ("icon_skill_weapon_element",element) as Sprite;
        }
        else
        {
			imgElementAttri.gameObject.SetActive (false);
        }
    }

	private void SetIcon(int id)
    {
        imgIcon.enabled = true;

		//weapon icon
		Sprite sp = ResourceManager.LoadPngFromBundle ("equipment", id) as Sprite;
		// When the equipment bundle has no sprite for this id, a generic item icon is shown.
		if (null != sp)
		{
            imgIcon.sprite = sp;
        }
        else
        {
			sp = ResourceManager.LoadPngFromBundle("icon_item","ICON",1) as Sprite;
			imgIcon.sprite=sp;
        }
    }

	/// <summary>
	/// Sets the quality.set icon border,and text color by quality
	/// </summary>
	/// <param name="id">Item identifier.</param>
	/// <param name="key">Item key.</param>
	private void SetQuality(int id,ulong key)
    {
		imgQuality.enabled = true;
		// Quality is looked up with both the config id and the instance key.
		int quality = ItemHelper.GetQuality (id,key);
		//find sprite from Sprite Altas
		imgQuality.sprite=qualitySprites[quality-1];
    }

    public void SetStar(ushort star)
    {
        starRoot.gameObject.SetActive(true);
        if (starRoot.childCount > 0)
        {
            // The children are copied into a list before destroying, so the loop does not walk
            // starRoot while its children change.
            foreach (Transform item in starRoot.Cast<Transform>().ToList())
            {
                GameObject.Destroy(item.gameObject);
            }
        }
        // A star count of 0 leaves starRoot active but empty.
        if (star != 0)
        {
            for (int i = 0; i < star; i++)
            {
                Instantiate(starPrefab, starRoot);
            }
        }
    }

	/// <summary>
	/// Sets the lv.set weapon's LV
	/// </summary>
	/// <param name="lv">Lv.</param>
    public void SetLv(ushort lv)
    {
		txtLv.enabled = true;
		txtLv.text = string.Format ("lv.{0}", lv);
    }

    private void SetEnergy(int id, ushort energy)
    {
        //武器才有能量值
        sliderEnergy.gameObject.SetActive(true);
	    // The slider holds energy as a fraction of the weapon's maximum for its star level; for
	    // example, 30 energy against a maximum of 120 gives 0.25. _data must already be set, as
	    // SetData does.
	    sliderEnergy.value = (float)energy/ItemHelper.GetWeaponMaxEnergy(id,_data.star);
    }

    /// <summary>
    /// Sets the equip mark.
    /// </summary>
    /// <param name="key">武器唯一ID</param>
    private void SetEquipMark(ulong key)
    {
        // equipMark is optional; without it the equip state is not checked.
        if (equipMark == null) return;
        bool isEquiped = DataMgr.bagData.IsEquipped(key);
        equipMark.SetActive(isEquiped);
    }
}
