/*
 * Static game-rule calculations for items: sell price, upgrade cost, quality, whether an item
 * beats the equipped one, weapon and armor attributes, and weapon energy limits and recovery time.
 * Config tables come from MConfig.Config and tuning numbers from MConstant.GetConstant. The price
 * and quality paths also read the item cache in DataMgr.itemData, and the comparison reads
 * equipped slots from DataMgr.bagData. All weapon attribute requests funnel into
 * GetWeaponAttrAtStarAtLv, while armor sub-attributes come from the lazily built
 * AttrTypeMapToHeroAttrs table, the only state kept here.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ItemHelper
{
    /// <summary>
    /// Returns 0 when the item cache is null, the key is unknown, or no branch assigns a price.
    /// </summary>
    public static int GetPrice(ulong itemKey)
    {
        int value = 0;
        MPsItemInfo itemInfo;
        if (DataMgr.itemData != null && DataMgr.itemData.items.TryGetValue(itemKey, out itemInfo))
        {
            Quality quality = (Quality)itemInfo.quality;
            ushort lv = itemInfo.lv;
            ushort star = itemInfo.star;
            int itemId = itemInfo.itemId;
            // Weapons and skills are priced by star. Star 0 uses the config price, and stars 1 to
            // 4 each use a fixed constant that ignores the config price. Any higher star falls to
            // the default case and stays 0.
            if (IsWeapon(itemId) || IsSkill(itemId))
            {
                if (star == 0)
                {
                    value = MConfig.Config.item[itemId].price;
                }
                else
                {
                    switch (star)
                    {
                        case 1:
                            value = (int)MConstant.GetConstant((int)ConstantID.priceWeaponOneStar);
                            break;
                        case 2:
                            value = (int)MConstant.GetConstant((int)ConstantID.priceWeaponTwoStar);
                            break;
                        case 3:
                            value = (int)MConstant.GetConstant((int)ConstantID.priceWeaponThreeStar);
                            break;
                        case 4:
                            value = (int)MConstant.GetConstant((int)ConstantID.priceWeaponFourStar);
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // Every other item starts from its config price and is scaled by a per-quality
                // multiplier, rounded up. For example, price 10 with a multiplier of 1.25 gives
                // ceil(12.5) = 13. A quality without a case keeps the unscaled config price.
                value = MConfig.Config.item[itemId].price;
                switch (quality)
                {
                    case Quality.QUALITY_WHITE:
                        value = Mathf.CeilToInt(value * MConstant.GetConstant((int)ConstantID.priceArmorWhite));
                        break;
                    case Quality.QUALITY_BLUE:
                        value = Mathf.CeilToInt(value * MConstant.GetConstant((int)ConstantID.priceArmorBlue));
                        break;
                    case Quality.QUALITY_PURPLE:
                        value = Mathf.CeilToInt(value * MConstant.GetConstant((int)ConstantID.priceArmorPurple));
                        break;
                    case Quality.QUALITY_GOLD:
                        value = Mathf.CeilToInt(value * MConstant.GetConstant((int)ConstantID.priceArmorGold));
                        break;
                    default:
                        break;
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Builds the coin and book cost of the item's next upgrade step, keyed by PriceType. A zero
    /// cost is left out, so an empty dictionary means nothing to pay or no step available.
    /// </summary>
    public static Dictionary<int, int> GetCost(MPsItemInfo item)
    {
        Dictionary<int, int> value = new Dictionary<int, int>();
        int coinCost = 0, bookCost = 0;
        ItemType itemType = (ItemType)item.type;
        if (itemType == ItemType.ITEM_TYPE_WEAPON)
        {
            // Stars above 4 fall outside this branch and produce no cost.
            if (item.star <= 4)
            {
                int quality = MConfig.Config.item[item.itemId].quality;
                // The level cap grows by 5 per star: star 0 caps at 10, star 1 at 15 and star 4 at
                // 30.
                int maxLv = (item.star + 2) * 5;
                //已满级，消耗显示升星费用
                if (item.lv >= maxLv)
                {
                    // A capped star-4 weapon has no further star step, so both costs stay 0.
                    if (item.star != 4)
                    {
                        // Cost rows are laid out five per quality and indexed quality * 5 + star;
                        // for example, quality 2 at star 1 reads row 11.
                        coinCost = MConfig.Config.weapon_upgrade_cost[quality * 5 + (int)item.star].star_cost[0];
                        bookCost = MConfig.Config.weapon_upgrade_cost[quality * 5 + (int)item.star].star_cost[1];
                    }
                }
                else //消耗显示下级费用
                {
                    // The per-level cost list is indexed from level 1, so the entry at lv - 1 is
                    // the cost for the current level, and lv must be at least 1 for a valid index.
                    coinCost = MConfig.Config.weapon_upgrade_cost[quality * 5 + (int)item.star].cost[item.lv - 1];
                }
            }
        }
        else if (itemType == ItemType.ITEM_TYPE_EXCLUSIVE)
        {
            if (item.star <= 4)
            {
                // Skill upgrade costs depend only on star, not on quality or level.
                coinCost = MConfig.Config.skill_upgrade_cost[item.star].gold;
                bookCost = MConfig.Config.skill_upgrade_cost[item.star].book;
            }
        }
        if (coinCost != 0)
        {
            value[(int)PriceType.PRICE_COIN] = coinCost;
        }
        if (bookCost != 0)
        {
            value[(int)PriceType.PRICE_BOOK] = bookCost;
        }
        return value;
    }

    public static string GetQualityText(int itemId,ulong itemKey=0)
    {
        // The quality index from GetQuality is looked up in quality_lang, and its language id is
        // then localized.
        int quality = GetQuality(itemId, itemKey);
        return LanguageHelper.Instance.GetText(MConfig.Config.quality_lang[quality].lang_id);
    }

    /// <summary>
    /// Decides whether the candidate should be flagged as better than what is worn in the matching
    /// slot. The dicEquip keys checked are 1 for weapon, 4 for hat, 3 for clothes, 5 for ring and 6
    /// for mantle, and an empty slot makes the candidate better.
    /// </summary>
    public static bool GetBetter(ulong itemKey, MConfig.conf_item item)
    {
        //背包已穿戴的装备
        MPsBagItemInfo bagItem = null;
        ItemType type = (ItemType)item.type;
        switch (type)
        {
            case ItemType.ITEM_TYPE_WEAPON:
                if (!DataMgr.bagData.dicEquip.ContainsKey(1)) return true;//如果没有该武器
                bagItem = DataMgr.bagData.GetEquipInfo(EquipType.Weapon);
                break;
            case ItemType.ITEM_TYPE_HAT_1:
            case ItemType.ITEM_TYPE_HAT_2:
            case ItemType.ITEM_TYPE_HAT_3:
                bagItem = DataMgr.bagData.GetEquipInfo(EquipType.Hat);
                if (!DataMgr.bagData.dicEquip.ContainsKey(4)) return true; //如果没有
                break;
            case ItemType.ITEM_TYPE_CLOTH_1:
            case ItemType.ITEM_TYPE_CLOTH_2:
            case ItemType.ITEM_TYPE_CLOTH_3:
                bagItem = DataMgr.bagData.GetEquipInfo(EquipType.Clothes);
                if (!DataMgr.bagData.dicEquip.ContainsKey(3)) return true; //如果没有
                break;
            case ItemType.ITEM_TYPE_RING:
                bagItem = DataMgr.bagData.GetEquipInfo(EquipType.Ring);
                if (!DataMgr.bagData.dicEquip.ContainsKey(5)) return true; //如果没有
                break;
            case ItemType.ITEM_TYPE_MANTLE:
                if (!DataMgr.bagData.dicEquip.ContainsKey(6)) return true;//如果没有
                bagItem = DataMgr.bagData.GetEquipInfo(EquipType.Mantle);
                break;
        }
        // Item types not covered by the switch leave bagItem null, so they are also reported as
        // better; a cfgId of 0 counts as an empty slot.
        if (bagItem == null || bagItem.cfgId == 0)
        {
            return true;
        }
        // Both sides are compared by config level. A higher level wins and a lower one loses. At
        // equal level only a strictly higher quality wins, so an identical item returns false.
        int lv = MConfig.Config.item[bagItem.cfgId].lv;

        if (item.lv > lv) return true;
        if (item.lv == lv)
        {
            int value = GetQuality(bagItem.cfgId, bagItem.itemKey);
            int value2 = GetQuality(item.id, itemKey);

            if (value2 > value) return true;
            return false;
        }
        return false;
    }

    public static int GetQuality(int itemId, ulong itemKey = 0)
    {
        // Returns 0 only when neither the config entry nor the cached item exists; otherwise
        // execution goes on to the config lookup by itemId.
        if (!MConfig.Config.item.ContansKey(itemId) && !DataMgr.itemData.items.ContainsKey(itemKey)) return 0;
        ItemType itemType = (ItemType)MConfig.Config.item[itemId].type;
        // These types take their quality straight from config. They are tested first, so they win
        // even if their enum value is at or above ITEM_TYPE_CLOTH_3.
        if (itemType == ItemType.ITEM_TYPE_CURRENCY
            || itemType == ItemType.ITEM_TYPE_POTION
            || itemType == ItemType.ITEM_TYPE_WEAPON
            || itemType == ItemType.ITEM_TYPE_EXCLUSIVE
            || itemType == ItemType.ITEM_TYPE_DUNGEON_KEY)
        {
            return (int)MConfig.Config.item[itemId].quality;
        }
        else if (itemType >= ItemType.ITEM_TYPE_CLOTH_3)
        {
            int _quality = 0;
            MPsItemInfo _serverData = DataMgr.itemData.items[itemKey];
            // Scans armor_sub_attr keys in dictionary order and takes the first key whose
            // probability list contains the item's attrType; for example, a match under key 102
            // returns 3. If no key matches, the result is 0.
            foreach (var key in MConfig.Config.armor_sub_attr.dic.Keys)
            {
                MConfig.Config.armor_sub_attr[key].sub_attr_type_prob.ForEach((MConfig.conf_sub_attr_type_prob sub_attr_prob) =>
                {
                    if (sub_attr_prob.type_id == _serverData.attrType)
                    {
                        _quality = key;
                    }
                });

                //-99是因为 QUALITY_ORANGE为 101 再0 减去99就是需要的index
                if (_quality != 0)
                {
                    _quality -= 99;
                    break;
                }
            }
            return _quality;
        }
        // All remaining types numbered below ITEM_TYPE_CLOTH_3 default to quality 1.
        return 1;
    }

    /// <summary>
    /// Backing cache for the property below: null until the first read, then reused for the rest of
    /// the run.
    /// </summary>
    private static Dictionary<int, List<HeroAttr>> attrTypeMapToHeroAttrs;
    public static Dictionary<int, List<HeroAttr>> AttrTypeMapToHeroAttrs
    {
        get
        {
            // Built on first access only. Later reads return the same dictionary and lists, so a
            // caller that modifies a list changes it for every user.
            if (attrTypeMapToHeroAttrs != null) return attrTypeMapToHeroAttrs;
            attrTypeMapToHeroAttrs = new Dictionary<int, List<HeroAttr>>();
            // Seeds an empty list for every numeric AttrType value from JH_ATK through
            // SPD_VIT_CRI. A value in that range with no Add below maps to an empty list, and
            // values outside it are not keys at all.
            for (int attrType = (int)AttrType.JH_ATK; attrType <= (int)AttrType.SPD_VIT_CRI; attrType++)
            {
                attrTypeMapToHeroAttrs.Add(attrType, new List<HeroAttr>());
            }

            // Single types map to one stat, pair types to two stats and triple types to three,
            // drawn only from ATK, DEX, SPD, VIT and CRI.
            attrTypeMapToHeroAttrs[(int)AttrType.JH_ATK].Add(HeroAttr.ATTR_ATK);
            attrTypeMapToHeroAttrs[(int)AttrType.JH_DEX].Add(HeroAttr.ATTR_DEX);
            attrTypeMapToHeroAttrs[(int)AttrType.JH_SPD].Add(HeroAttr.ATTR_SPD);
            attrTypeMapToHeroAttrs[(int)AttrType.JH_VIT].Add(HeroAttr.ATTR_VIT);
            attrTypeMapToHeroAttrs[(int)AttrType.JH_CRI].Add(HeroAttr.ATTR_CRI);

            attrTypeMapToHeroAttrs[(int)AttrType.ATK_DEX].Add(HeroAttr.ATTR_ATK);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_DEX].Add(HeroAttr.ATTR_DEX);

            attrTypeMapToHeroAttrs[(int)AttrType.ATK_SPD].Add(HeroAttr.ATTR_ATK);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_SPD].Add(HeroAttr.ATTR_SPD);

            attrTypeMapToHeroAttrs[(int)AttrType.ATK_VIT].Add(HeroAttr.ATTR_ATK);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_VIT].Add(HeroAttr.ATTR_VIT);

            attrTypeMapToHeroAttrs[(int)AttrType.ATK_CRI].Add(HeroAttr.ATTR_ATK);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_CRI].Add(HeroAttr.ATTR_CRI);

            attrTypeMapToHeroAttrs[(int)AttrType.DEX_SPD].Add(HeroAttr.ATTR_DEX);
            attrTypeMapToHeroAttrs[(int)AttrType.DEX_SPD].Add(HeroAttr.ATTR_SPD);

            attrTypeMapToHeroAttrs[(int)AttrType.DEX_VIT].Add(HeroAttr.ATTR_DEX);
            attrTypeMapToHeroAttrs[(int)AttrType.DEX_VIT].Add(HeroAttr.ATTR_VIT);

            attrTypeMapToHeroAttrs[(int)AttrType.DEX_CRI].Add(HeroAttr.ATTR_DEX);
            attrTypeMapToHeroAttrs[(int)AttrType.DEX_CRI].Add(HeroAttr.ATTR_CRI);

            attrTypeMapToHeroAttrs[(int)AttrType.SPD_VIT].Add(HeroAttr.ATTR_SPD);
            attrTypeMapToHeroAttrs[(int)AttrType.SPD_VIT].Add(HeroAttr.ATTR_VIT);

            attrTypeMapToHeroAttrs[(int)AttrType.SPD_CRI].Add(HeroAttr.ATTR_SPD);
            attrTypeMapToHeroAttrs[(int)AttrType.SPD_CRI].Add(HeroAttr.ATTR_CRI);

            attrTypeMapToHeroAttrs[(int)AttrType.VIT_CRI].Add(HeroAttr.ATTR_VIT);
            attrTypeMapToHeroAttrs[(int)AttrType.VIT_CRI].Add(HeroAttr.ATTR_CRI);

            attrTypeMapToHeroAttrs[(int)AttrType.ATK_DEX_SPD].Add(HeroAttr.ATTR_ATK);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_DEX_SPD].Add(HeroAttr.ATTR_DEX);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_DEX_SPD].Add(HeroAttr.ATTR_SPD);

            attrTypeMapToHeroAttrs[(int)AttrType.ATK_DEX_VIT].Add(HeroAttr.ATTR_ATK);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_DEX_VIT].Add(HeroAttr.ATTR_DEX);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_DEX_VIT].Add(HeroAttr.ATTR_VIT);

            attrTypeMapToHeroAttrs[(int)AttrType.ATK_DEX_CRI].Add(HeroAttr.ATTR_ATK);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_DEX_CRI].Add(HeroAttr.ATTR_DEX);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_DEX_CRI].Add(HeroAttr.ATTR_CRI);

            attrTypeMapToHeroAttrs[(int)AttrType.ATK_SPD_VIT].Add(HeroAttr.ATTR_ATK);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_SPD_VIT].Add(HeroAttr.ATTR_SPD);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_SPD_VIT].Add(HeroAttr.ATTR_VIT);

            attrTypeMapToHeroAttrs[(int)AttrType.ATK_SPD_CRI].Add(HeroAttr.ATTR_ATK);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_SPD_CRI].Add(HeroAttr.ATTR_SPD);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_SPD_CRI].Add(HeroAttr.ATTR_CRI);

            attrTypeMapToHeroAttrs[(int)AttrType.ATK_VIT_CRI].Add(HeroAttr.ATTR_ATK);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_VIT_CRI].Add(HeroAttr.ATTR_VIT);
            attrTypeMapToHeroAttrs[(int)AttrType.ATK_VIT_CRI].Add(HeroAttr.ATTR_CRI);

            attrTypeMapToHeroAttrs[(int)AttrType.DEX_SPD_VIT].Add(HeroAttr.ATTR_DEX);
            attrTypeMapToHeroAttrs[(int)AttrType.DEX_SPD_VIT].Add(HeroAttr.ATTR_SPD);
            attrTypeMapToHeroAttrs[(int)AttrType.DEX_SPD_VIT].Add(HeroAttr.ATTR_VIT);

            attrTypeMapToHeroAttrs[(int)AttrType.DEX_SPD_CRI].Add(HeroAttr.ATTR_DEX);
            attrTypeMapToHeroAttrs[(int)AttrType.DEX_SPD_CRI].Add(HeroAttr.ATTR_SPD);
            attrTypeMapToHeroAttrs[(int)AttrType.DEX_SPD_CRI].Add(HeroAttr.ATTR_CRI);

            attrTypeMapToHeroAttrs[(int)AttrType.DEX_VIT_CRI].Add(HeroAttr.ATTR_DEX);
            attrTypeMapToHeroAttrs[(int)AttrType.DEX_VIT_CRI].Add(HeroAttr.ATTR_VIT);
            attrTypeMapToHeroAttrs[(int)AttrType.DEX_VIT_CRI].Add(HeroAttr.ATTR_CRI);

            attrTypeMapToHeroAttrs[(int)AttrType.SPD_VIT_CRI].Add(HeroAttr.ATTR_SPD);
            attrTypeMapToHeroAttrs[(int)AttrType.SPD_VIT_CRI].Add(HeroAttr.ATTR_VIT);
            attrTypeMapToHeroAttrs[(int)AttrType.SPD_VIT_CRI].Add(HeroAttr.ATTR_CRI);
            return attrTypeMapToHeroAttrs;
        }
    }

    public static bool IsEquip(int equipId)
    {
        // True whenever the id has an item config entry, whatever its item type.
        if (!MConfig.Config.item.ContansKey(equipId)) return false;
        return true;
    }

    public static bool IsWeapon(int itemId)
    {
        // Requires both an item_weapon entry and the weapon type in the item table. IsSkill below
        // checks the same weapon table but looks for the exclusive type.
        if (MConfig.Config.item_weapon.ContansKey(itemId))
        {
            ItemType type = (ItemType)MConfig.Config.item[itemId].type;
            if (type == ItemType.ITEM_TYPE_WEAPON) return true;
        }
        return false;
    }

    public static bool IsSkill(int itemId)
    {
        if (MConfig.Config.item_weapon.ContansKey(itemId))
        {
            ItemType type = (ItemType)MConfig.Config.item[itemId].type;
            if (type == ItemType.ITEM_TYPE_EXCLUSIVE) return true;
        }
        return false;
    }

    public static bool IsWeaponType(int itemType)
    {
        // Works on a raw type number, such as MPsItemInfo.type, with no table lookup.
        return itemType == (int)ItemType.ITEM_TYPE_WEAPON;
    }

    /// <summary>
    /// 获取武器的属性
    /// </summary>
    public static Dictionary<HeroAttr, int> GetWeaponAttr(MPsItemInfo weapon)
    {
        // The three wrappers fill in the weapon's own star or level where none is passed, so they
        // all share one formula.
        return GetWeaponAttrAtStarAtLv(weapon, weapon.star, weapon.lv);
    }

    /// <summary>
    /// 获取指定武器在某个等级的属性
    /// </summary>
    public static Dictionary<HeroAttr, int> GetWeaponAttrAtLv(MPsItemInfo weapon, int lv)
    {
        return GetWeaponAttrAtStarAtLv(weapon, weapon.star, lv);
    }
    /// <summary>
    /// 获取某个星级的武器属性
    /// </summary>
    public static Dictionary<HeroAttr, int> GetWeaponAttrAtStar(MPsItemInfo weapon, int star)
    {
        return GetWeaponAttrAtStarAtLv(weapon, star, weapon.lv);
    }
    /// <summary>
    /// this is where all weapon attr logic happens
    /// </summary>
    public static Dictionary<HeroAttr, int> GetWeaponAttrAtStarAtLv(MPsItemInfo weapon, int star, int lv)
    {
        // Growth constants are chosen by config quality. A quality outside 1 to 4 yields zero
        // growth, so damage stays at the table min and max.
        int quality = MConfig.Config.item[weapon.itemId].quality;
        float starDamageGrowth = GetStarDamageGrowth(quality);
        float lvDamageGrowth = GetLvDamageGrowth(quality);
        int min = MConfig.Config.attr[weapon.itemId].min;
        int max = MConfig.Config.attr[weapon.itemId].max;
        // The same flat bonus, rounded up, is added to both ends of the damage range. For example,
        // star 2 with star growth 1.5 and level 10 with level growth 0.5 gives ceil(3 + 4.5) = 8.
        int add = Mathf.CeilToInt(star * starDamageGrowth + (lv - 1) * lvDamageGrowth);
        min += add;
        max += add;

        List<int> hpArray = MConfig.Config.attr[weapon.itemId].hp;
        List<int> defArray = MConfig.Config.attr[weapon.itemId].def;
        List<int> attArray = MConfig.Config.attr[weapon.itemId].att;
        List<int> spdArray = MConfig.Config.attr[weapon.itemId].spd;
        List<int> dexArray = MConfig.Config.attr[weapon.itemId].dex;
        List<int> vitArray = MConfig.Config.attr[weapon.itemId].vit;
        List<int> criArray = MConfig.Config.attr[weapon.itemId].cri;

        int hp, def, att, spd, dex, vit, cri;
        // Two-value stat arrays span level 1 to level 30: lvPercent is 0 at level 1 and 1 at level
        // 30, and higher levels extrapolate past the second value.
        float lvPercent = (lv - 1) / 29f;//weapon min max lv          
        // A two-element array interpolates and rounds up; for example, hp [100, 200] at level 15
        // gives ceil(100 + 100 * 14 / 29) = ceil(148.3) = 149. A single element is used as is, and
        // at least one element must be present.
        if (hpArray.Count > 1)
            hp = Mathf.CeilToInt(hpArray[0] + (hpArray[1] - hpArray[0]) * lvPercent);
        else
            hp = hpArray[0];
        if (defArray.Count > 1)
            def = Mathf.CeilToInt(defArray[0] + (defArray[1] - defArray[0]) * lvPercent);
        else
            def = defArray[0];
        if (attArray.Count > 1)
            att = Mathf.CeilToInt(attArray[0] + (attArray[1] - attArray[0]) * lvPercent);
        else
            att = attArray[0];
        if (spdArray.Count > 1)
            spd = Mathf.CeilToInt(spdArray[0] + (spdArray[1] - spdArray[0]) * lvPercent);
        else
            spd = spdArray[0];
        if (dexArray.Count > 1)
            dex = Mathf.CeilToInt(dexArray[0] + (dexArray[1] - dexArray[0]) * lvPercent);
        else
            dex = dexArray[0];
        if (vitArray.Count > 1)
            vit = Mathf.CeilToInt(vitArray[0] + (vitArray[1] - vitArray[0]) * lvPercent);
        else
            vit = vitArray[0];
        if (criArray.Count > 1)
            cri = Mathf.CeilToInt(criArray[0] + (criArray[1] - criArray[0]) * lvPercent);
        else
            cri = criArray[0];

        // Every weapon result carries all nine keys, including zero-valued stats, whereas an armor
        // result holds only HP, DEF and its sub-stats.
        Dictionary<HeroAttr, int> attr = new Dictionary<HeroAttr, int>();
        attr.Add(HeroAttr.MIN_DMG, min);
        attr.Add(HeroAttr.MAX_DMG, max);
        attr.Add(HeroAttr.ATTR_HP, hp);
        attr.Add(HeroAttr.ATTR_SPD, spd);
        attr.Add(HeroAttr.ATTR_DEF, def);
        attr.Add(HeroAttr.ATTR_DEX, dex);
        attr.Add(HeroAttr.ATTR_VIT, vit);
        attr.Add(HeroAttr.ATTR_CRI, cri);
        attr.Add(HeroAttr.ATTR_ATK, att);
        return attr;
    }

    /// <summary>
    /// 获取防具的属性
    /// </summary>
    public static Dictionary<HeroAttr, int> GetArmorAttr(int cfgID, ulong itemKey)
    {
        // Armor stats interpolate by the item's config level rather than a server level, on the
        // same 1-to-30 scale as weapons.
        List<int> hpArray = MConfig.Config.attr[cfgID].hp;
        List<int> defArray = MConfig.Config.attr[cfgID].def;
        int itemLv = MConfig.Config.item[cfgID].lv;
        // Find returns null for an unknown key, and serverData.attrType is read below, so itemKey
        // must be in the cache.
        MPsItemInfo serverData = DataMgr.itemData.Find(itemKey);

        float lvCount = (itemLv - 1) / 29f;
        int hp;
        if (hpArray.Count > 1)
            hp = Mathf.CeilToInt((hpArray[0] + (hpArray[1] - hpArray[0]) * lvCount));
        else
            hp = hpArray[0];
        int def;
        if (defArray.Count > 1)
            def = Mathf.CeilToInt((defArray[0] + (defArray[1] - defArray[0]) * lvCount));
        else
            def = defArray[0];
        Dictionary<HeroAttr, int> attr = new Dictionary<HeroAttr, int>();
        attr.Add(HeroAttr.ATTR_HP, hp);
        attr.Add(HeroAttr.ATTR_DEF, def);

        // An attrType outside the map's range returns only HP and DEF; one inside it adds just the
        // stats its list names.
        if (!AttrTypeMapToHeroAttrs.ContainsKey((int)serverData.attrType)) return attr;
        List<HeroAttr> subAttrs = AttrTypeMapToHeroAttrs[(int)serverData.attrType];
        // Each sub-stat uses the same round-up interpolation as the main stats. HP and DEF never
        // appear in these lists, so the Add calls do not collide with the keys already added.
        subAttrs.ForEach((HeroAttr subAttr) =>
        {
            switch (subAttr)
            {
                case HeroAttr.ATTR_ATK:
                    List<int> attArray = MConfig.Config.attr[cfgID].att;
                    int realAtt;
                    if (attArray.Count > 1)
                        realAtt = Mathf.CeilToInt((attArray[0] + (attArray[1] - attArray[0]) * lvCount));
                    else
                        realAtt = attArray[0];
                    attr.Add(HeroAttr.ATTR_ATK, realAtt);
                    break;
                case HeroAttr.ATTR_DEX:
                    List<int> dexArray = MConfig.Config.attr[cfgID].dex;
                    int realDex;
                    if (dexArray.Count > 1)
                        realDex = Mathf.CeilToInt((dexArray[0] + (dexArray[1] - dexArray[0]) * lvCount));
                    else
                        realDex = dexArray[0];
                    attr.Add(HeroAttr.ATTR_DEX, realDex);
                    break;
                case HeroAttr.ATTR_SPD:
                    List<int> spdArray = MConfig.Config.attr[cfgID].spd;
                    int realSpd;
                    if (spdArray.Count > 1)
                        realSpd = Mathf.CeilToInt((spdArray[0] + (spdArray[1] - spdArray[0]) * lvCount));
                    else
                        realSpd = spdArray[0];
                    attr.Add(HeroAttr.ATTR_SPD, realSpd);
                    break;
                case HeroAttr.ATTR_VIT:
                    List<int> vitArray = MConfig.Config.attr[cfgID].vit;
                    int realVit;
                    if (vitArray.Count > 1)
                        realVit = Mathf.CeilToInt((vitArray[0] + (vitArray[1] - vitArray[0]) * lvCount));
                    else
                        realVit = vitArray[0];
                    attr.Add(HeroAttr.ATTR_VIT, realVit);
                    break;
                case HeroAttr.ATTR_CRI:
                    List<int> criArray = MConfig.Config.attr[cfgID].cri;
                    int realCri;
                    if (criArray.Count > 1)
                        realCri = Mathf.CeilToInt((criArray[0] + (criArray[1] - criArray[0]) * lvCount));
                    else
                        realCri = criArray[0];
                    attr.Add(HeroAttr.ATTR_CRI, realCri);
                    break;
                default:
                    break;
            }
        });
        return attr;
    }

    private static float GetStarDamageGrowth(int quality)
    {
        float damageGrowth = 0;
        // Quality 1 to 4 selects a per-star damage growth constant and any other quality gives 0;
        // GetLvDamageGrowth below does the same per level.
        switch (quality)
        {
            case 1:
                damageGrowth = MConstant.GetConstant((int)ConstantID.whiteStarDamageGrowth);
                break;
            case 2:
                damageGrowth = MConstant.GetConstant((int)ConstantID.blueStarDamageGrowth);
                break;
            case 3:
                damageGrowth = MConstant.GetConstant((int)ConstantID.purpleStarDamageGrowth);
                break;
            case 4:
                damageGrowth = MConstant.GetConstant((int)ConstantID.goldStarDamageGrowth);
                break;
            default:
                break;
        }
        return damageGrowth;
    }

    private static float GetLvDamageGrowth(int quality)
    {
        float damageGrowth = 0;
        switch (quality)
        {
            case 1:
                damageGrowth = MConstant.GetConstant((int)ConstantID.whiteLvDamageGrowth);
                break;
            case 2:
                damageGrowth = MConstant.GetConstant((int)ConstantID.blueLvDamageGrowth);
                break;
            case 3:
                damageGrowth = MConstant.GetConstant((int)ConstantID.purpleLvDamageGrowth);
                break;
            case 4:
                damageGrowth = MConstant.GetConstant((int)ConstantID.goldLvDamageGrowth);
                break;
            default:
                break;
        }
        return damageGrowth;
    }

    /// <summary>
    /// weapon energy recover time unit in seconds 
    /// for star level change (star 0 - 4, 5 different unit
    /// </summary>
    public static float GetWeaponEnergyRecoverTimeUnit(ushort star)
    {
        float recoverTimeUnit = 0;
        // Star values above 4 return 0, which also makes GetBagWeaponRecoverTimeSeconds return 0.
        switch (star)
        {
            case 0:
                recoverTimeUnit = MConstant.GetConstant((int)ConstantID.timeWeaponStarZero);
                break;
            case 1:
                recoverTimeUnit = MConstant.GetConstant((int)ConstantID.timeWeaponStarOne);
                break;
            case 2:
                recoverTimeUnit = MConstant.GetConstant((int)ConstantID.timeWeaponStarTwo);
                break;
            case 3:
                recoverTimeUnit = MConstant.GetConstant((int)ConstantID.timeWeaponStarThree);
                break;
            case 4:
                recoverTimeUnit = MConstant.GetConstant((int)ConstantID.timeWeaponStarFour);
                break;
            default:
                break;
        }
        return recoverTimeUnit;
    }

    public static int GetWeaponMaxEnergy(int id, ushort star)
    {
        // Maximum energy is the weapon table's base energy plus a per-star bonus for stars 1 to 4,
        // with no bonus for star 0 or stars above 4. ItemData's energy-recovery handler refills to
        // this value.
        int maxEnergy = MConfig.Config.item_weapon[id].energy;
        switch (star)
        {
            case 1:
                maxEnergy += (int)MConstant.GetConstant((int)ConstantID.maxEnergyAddWeaponStarOne);
                break;
            case 2:
                maxEnergy += (int)MConstant.GetConstant((int)ConstantID.maxEnergyAddWeaponStarTwo);
                break;
            case 3:
                maxEnergy += (int)MConstant.GetConstant((int)ConstantID.maxEnergyAddWeaponStarThree);
                break;
            case 4:
                maxEnergy += (int)MConstant.GetConstant((int)ConstantID.maxEnergyAddWeaponStarFour);
                break;
            default:
                break;
        }
        return maxEnergy;
    }


    public static uint GetBagWeaponRecoverTimeSeconds(int currentEnergy, int id, ushort star)
    {
        // Seconds to full energy are the missing energy times the per-star unit, rounded to the
        // nearest integer. For example, a maximum of 10, current energy 4 and a 30-second unit
        // give 6 * 30 = 180.
        int maxEnergy = GetWeaponMaxEnergy(id, star);
        int energyNotYetRecovered = maxEnergy - currentEnergy;
        float seconds = energyNotYetRecovered * GetWeaponEnergyRecoverTimeUnit(star);
        return (uint)Mathf.RoundToInt(seconds);
    }
}
