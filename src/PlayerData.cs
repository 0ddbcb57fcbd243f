/*
 * Client-side store of the local player's profile, stats, records and skill power, filled from
 * server messages. The constructor registers the handlers. OnPlayerInit sets identity, level,
 * experience and the attribute list; later messages update parts of it and mostly raise
 * EventManager events for the UI. Stats live in a list of key/value entries that the properties
 * search. Skill power is a local gauge: InitSkillPower loads its limit and recovery amounts from
 * config constants, and RecoverSkillPower and ChangeSkillPower keep it between 0 and the maximum,
 * announcing every real change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerData : MObject,IMData
{
    public int playerKey { get; private set; }
    public int roleId { get; private set; }
    public int lv { get; private set; }
    public int exp { get; private set; }
    /// <summary>
    /// Copied from lv and exp in OnPlayerInit, so they start equal to the current values.
    /// </summary>
    public int lvBeforeBattle { get; set; }
    public int expBeforeBattle { get; set; }
    /// <summary>
    /// Looks up the config experience row for the current level on every read, so it follows lv as
    /// level changes arrive.
    /// </summary>
    public int maxExp {
        get { return MConfig.Config.exp[lv].exp; }
    }
    /// <summary>
    /// Each stat property searches listAttr through GetAttr, returning 0 when the server never sent
    /// that key.
    /// </summary>
    public int hp
    {
        get
        {
            return GetAttr(HeroAttr.ATTR_HP);
        }
    }

    public int atk
    {
        get
        {
            return GetAttr(HeroAttr.ATTR_ATK);
        }
    }
    public int def
    {
        get
        {
            return GetAttr(HeroAttr.ATTR_DEF);
        }
    }
    public int speed
    {
        get
        {
            return GetAttr(HeroAttr.ATTR_SPD);
        }
    }
    public int vit
    {
        get
        {
            return GetAttr(HeroAttr.ATTR_VIT);
        }
    }
    public int dex
    {
        get
        {
            return GetAttr(HeroAttr.ATTR_DEX);
        }
    }
    public int cri
    {
        get
        {
            return GetAttr(HeroAttr.ATTR_CRI);
        }
    }
    public int weaponMinDamage
    {
        get
        {
            return GetAttr(HeroAttr.MIN_DMG);
        }
    }
    public int weaponMaxDamage
    {
        get
        {
            return GetAttr(HeroAttr.MAX_DMG);
        }
    }
    /// <summary>
    /// Attack scales weapon damage by 1 + atk/65, rounded up. For example, MIN_DMG 10 with atk 13
    /// gives 10 × 1.2 = 12; atk 0 leaves the damage unchanged.
    /// </summary>
    public int finalMinDamage
    {
        get
        {
            float atkPercent = 1f + (float)atk / 65f;
            return Mathf.CeilToInt((float)GetAttr(HeroAttr.MIN_DMG) * atkPercent);
        }
    }

    /// <summary>
    /// Recomputed both by the finalMaxDamage getter and by SetAttr, so it holds the value from the
    /// latest attribute update or read.
    /// </summary>
    public int finalMaxDamageCache = 0;
    public int finalMaxDamage
    {
       
        get
        {
            float atkPercent = 1f + (float)atk / 65f;
            finalMaxDamageCache = Mathf.CeilToInt((float)GetAttr(HeroAttr.MAX_DMG) * atkPercent);
            return finalMaxDamageCache;
        }
    }

    public string playerName { get; private set; }

    /// <summary>
    /// Linear search for the first entry with this key; defualtValue is returned when none exists.
    /// </summary>
    public int GetAttr(HeroAttr attrKey,int defualtValue = 0)
    {
        MPsAttr attr = listAttr.Find((v) => { return v.attrKey == (int)attrKey; });
        if (attr != null)
        {

            return attr.attrValue;
        }

        return defualtValue;
    }

    /// <summary>
    /// Changes only an existing entry and ignores an unknown key, whereas SetAttr appends one. It
    /// raises no event and does not recompute finalMaxDamageCache.
    /// </summary>
    public void UpdateAttr(HeroAttr attrKey,int value)
    {
        MPsAttr attr = listAttr.Find((v) => { return v.attrKey == (int)attrKey; });
        if(attr!=null)
        {
            attr.attrValue = value;
        }
    }

    public int skillPower;
    public int skillPowerMax;
    private int skillPowerRecoverTimeValue;
    private float skillPowerRecoverTime;
    private float skillPowerRecoverInterval;
    private int skillPowerRecoverHitValue;
    private int skillPowerRecoverGotDamageValue;

    /// <summary>
    /// Keys into the config constant table, not the values themselves.
    /// </summary>
    public static int SKILL_POWER_MAX = 36;
    public static int SKILL_POWER_RECOVER_TIME = 37;
    public static int SKILL_POWER_RECOVER_HIT = 38;
    public static int SKILL_POWER_RECOVER_GOT_DAMAGE = 39;

    /// <summary>
    /// Replaced as a whole by each role-unlock message; null until one arrives.
    /// </summary>
    public Dictionary<int,ushort> dicRolesHighLevel;  //每个role最高的等级
    
    private List<MPsAttr> listAttr = new List<MPsAttr>();
    /// <summary>
    /// Keyed by recordId; OnRecordList rebuilds it completely.
    /// </summary>
    public Dictionary<int, MPsRecord> dicRecord = new Dictionary<int, MPsRecord>();

    int damageWeaponMin;
    int damageWeaponMax;

    /// <summary>
    /// Each handler is bound to its message id here. ClearData calls RemoveAllEventAndMsg on this
    /// object.
    /// </summary>
    public PlayerData()
    {
        RegisterMsg(ProtoID.MSG_INIT_PLAYER, new ProtocalHander(OnPlayerInit));
        RegisterMsg(ProtoID.MSG_EXP_CHANGE, new ProtocalHander(OnExpChange));
        RegisterMsg(ProtoID.MSG_RECORD, new ProtocalHander(OnRecordList));
        RegisterMsg(ProtoID.MSG_ATTR_UPDATE, new ProtocalHander(OnAttrUpdate));
        RegisterMsg(ProtoID.MSG_ERROR, new ProtocalHander(OnError));
        RegisterMsg(ProtoID.MSG_HP_CHANGE, new ProtocalHander(OnHpChange));
        RegisterMsg(ProtoID.MSG_ROLE_UNLOCK, new ProtocalHander(OnRoleUnlock));
    }

    public void ClearData()
    {
        RemoveAllEventAndMsg();
    }

    /// <summary>
    /// Starts the gauge full and fixes the time-recovery interval at 1 second. The update event
    /// carries an offset of 0 to mark a reset rather than a gain.
    /// </summary>
    public void InitSkillPower()
    {
        skillPower = (int)MConfig.Config.constant[SKILL_POWER_MAX].value;
        skillPowerMax = (int)MConfig.Config.constant[SKILL_POWER_MAX].value;
        skillPowerRecoverTimeValue = (int)MConfig.Config.constant[SKILL_POWER_RECOVER_TIME].value;
        skillPowerRecoverInterval = 1f;
        skillPowerRecoverTime = 0;
        skillPowerRecoverHitValue = (int)MConfig.Config.constant[SKILL_POWER_RECOVER_HIT].value;
        skillPowerRecoverGotDamageValue = (int)MConfig.Config.constant[SKILL_POWER_RECOVER_GOT_DAMAGE].value;
        EventManager.CallEvent(EventID.SkillPowerUpdate, skillPower,0);
    }

    /// <summary>
    /// Clamps to 0..max, reading the max again from config on each call. The event fires only when
    /// the value really changed, and it carries the requested offset, not the amount applied. With
    /// power 35, max 40 and offset +10, power becomes 40 and the event reports 10.
    /// </summary>
    public void ChangeSkillPower(int offset)
    {
        int temp = skillPower;

        skillPower += offset;
        
        skillPower = Mathf.Clamp(skillPower, 0, (int)MConfig.Config.constant[SKILL_POWER_MAX].value);
        if(temp != skillPower)
        {
            EventManager.CallEvent(EventID.SkillPowerUpdate, skillPower, offset);
        }
       
    }

    /// <summary>
    /// TIME is meant to be called repeatedly: it adds Time.deltaTime, and once the total passes 1
    /// second it grants the time amount and resets the total to 0, dropping any leftover fraction.
    /// It returns true only on that call. HIT adds a fixed amount. GOT_DAMAGE multiplies its amount
    /// by reduceRate. Both return true even when clamping leaves the value unchanged.
    /// </summary>
    public bool RecoverSkillPower(SkillPowerRecoverType type,int reduceRate = 0)
    {

        switch (type)
        {
            case SkillPowerRecoverType.TIME:
                skillPowerRecoverTime += Time.deltaTime;
                if(skillPowerRecoverTime > skillPowerRecoverInterval)
                {
                    ChangeSkillPower(skillPowerRecoverTimeValue);
                    skillPowerRecoverTime = 0;
                    return true;
                }                
                break;
            case SkillPowerRecoverType.HIT:
                ChangeSkillPower(skillPowerRecoverHitValue);
                return true;
            case SkillPowerRecoverType.GOT_DAMAGE:
                ChangeSkillPower(skillPowerRecoverGotDamageValue * reduceRate);
                return true;
            default:
                break;
        }

        return false;
        
    }

    /// <summary>
    /// In the main scene every cost counts as affordable, so skill power does not limit skills
    /// there.
    /// </summary>
    public bool CheckSkillPowerEnough(int cost)
    {
        if (MonoSingleton<MSceneManager>.instance.isInMainScene)
        {
            return true;
        }
        return skillPower >= cost;
    }

    /// <summary>
    /// Only hp losses count. The rate is the loss as a percent of the hp stat, rounded up and at
    /// least 1. A loss of 25 with hp 200 gives 12.5%, which rounds to 13, so skill power gains 13
    /// times the got-damage amount.
    /// </summary>
    private void OnHpChange(object proto)
    {
        MPtHpChange msg = proto as MPtHpChange;

        
        if(msg.changeVal < 0)
        {
            float percent = System.Math.Abs(msg.changeVal) * 100f / hp;

            int rate = Mathf.CeilToInt(percent);
            if(rate == 0)
                rate = 1;
            RecoverSkillPower(SkillPowerRecoverType.GOT_DAMAGE, rate);
        }
    }

    private void OnRoleUnlock(object proto)
    {
        MPtRoleUnlock msg = proto as MPtRoleUnlock;
        dicRolesHighLevel = msg.dicRolesHighLevel;
    }

    private void OnError(object proto)
    {
        MPtError msg = proto as MPtError;
    }

    private void OnAttrUpdate(object proto)
    {
        // Direct cast, so a message of another type throws here instead of arriving as null.
        var msg = (MPtAttrUpdate)proto;

        SetAttr(msg.listAttr);

        EventManager.CallEvent(EventID.AttrUpdate);
    }

    /// <summary>
    /// Merges rather than replaces: an existing key is overwritten in place, and a new key stores
    /// the incoming object itself. Keys missing from the message keep their old values.
    /// </summary>
    private void SetAttr(List<MPsAttr> list)
    {
        List<HeroAttr> listKey = new List<HeroAttr>();

        foreach (MPsAttr info in list)
        {
            var find = listAttr.Find((a) => { return a.attrKey == info.attrKey; });
            if (find != null)
            {
                find.attrValue = info.attrValue;
                listKey.Add((HeroAttr)info.attrKey);
            }
            else
            {
                listAttr.Add(info);
                listKey.Add((HeroAttr)info.attrKey);
            }
        }
        // Runs after the merge, so the cached maximum damage uses the new atk and MAX_DMG.
        float atkPercent = 1f + (float)atk / 65f;
        finalMaxDamageCache = Mathf.CeilToInt((float)GetAttr(HeroAttr.MAX_DMG) * atkPercent);
    }

    private void OnRecordList(object proto)
    {
        var msg = (MPtRecord)proto;

        // Full replacement. If a recordId repeats in the message, the later entry wins.
        dicRecord.Clear();
        foreach (MPsRecord parend in msg.listRecord)
        {
            dicRecord[parend.recordId] = parend;
        }
    }

    private void OnPlayerInit(object proto)
    {
        var msg = (MPtPlayerInit)proto;
        playerKey = msg.key;
        lv = msg.lv;
        exp = msg.exp;
        roleId = msg.roleId;
        lvBeforeBattle = lv;
        expBeforeBattle = exp;
        playerName = msg.name;
        // Fills skill power to the configured maximum but leaves skillPowerMax and the recovery
        // amounts to InitSkillPower.
        skillPower = (int)MConfig.Config.constant[SKILL_POWER_MAX].value;

        

        SetAttr(msg.listAttr);

        EventManager.CallEvent(EventID.AttrUpdate);
        EventManager.CallEvent(EventID.CostumeUnlockedRefresh, msg.listCostumeUnlockedIds);
    }

    private void OnExpChange(object proto)
    {
        var msg = (MptExpChange)proto;
        // The level arrives as a change and the experience as an absolute value. The event passes
        // the gained experience and the level change.
        lv = lv + msg.lvChange;
        exp = msg.exp;
        EventManager.CallEvent(EventID.ExpChange, msg.expChange, msg.lvChange);
    }
}
