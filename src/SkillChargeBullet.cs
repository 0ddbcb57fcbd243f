/*
 * Fires one of up to five bullet patterns, chosen by charge level. Init creates a shot for each
 * configured nonzero id, and slot i takes its skill bullet id from param[i]. The level follows the
 * gauge event. The local copy sends a charge-begin packet carrying that level and fires the
 * matching shot, while remote copies fire the shot whose index arrives as param.
 */
using UnityEngine;

/// <summary>
/// 蓄力子弹技能
/// </summary>
public class SkillChargeBullet : MSkillBase
{
    //子弹ID
    [SerializeField]
    private int[] bulletPatternId;
    //蓄力等级
    int level;
    /// <summary>
    /// Pattern ids beyond index 4 are ignored.
    /// </summary>
    const int maxLevel = 5;
    UbhBaseShot[] shot = new UbhBaseShot[maxLevel];
    protected override void Start()
    {
        // The handler is registered in Start, so level tracks gauge events only from the object's
        // first start.
        EventManager.RegisterEvent(EventID.SkillGaugeChanged, OnLevel);
    }

    public override void Init(Player player)
    {
        base.Init(player);
        for (int i = 0; i < maxLevel; i++)
        {
            // A missing or zero id leaves that slot null.
            if (bulletPatternId.Length > i && bulletPatternId[i] != 0)
            {
                GameObject go = ResourceManager.LoadPrefabFromBundle("bulletpattern", "p", bulletPatternId[i]) as GameObject;
                if (go == null)
                {
                    Debug.LogError(string.Format("bulletPatternId null :{0}", bulletPatternId[i]));
                    continue;
                }
                GameObject pattern = GameObject.Instantiate(go, localPlayer.transform.position, Quaternion.identity, transform);
                shot[i] = pattern.GetComponent<UbhBaseShot>();
                shot[i].isPlayerBullet = true;
                shot[i].bulletId = bulletPatternId[i];
                shot[i].isSkillBullet = true;
                // Slot i reads param[i], so the config needs one param for each level in use.
                shot[i].skillBulletId = (int)MConfig.Config.player_skill[skillId].param[i];
                shot[i].SetPlayerBulletPrefab(isLocal);
            }
            else
            {
                Debug.LogWarning("invalid bullet pattern id");
            }

        }

    }

    void OnLevel(params object[] args)
    {
        // The level comes from the second event argument; one past the last pattern, such as the 5
        // that the last of five gauge thresholds raises, keeps the last pattern.
        level = Mathf.Min((int)args[1], maxLevel - 1);
    }

    public override void Begin(Vector3 v, int param = 0)
    {
        if (isLocal)
        {
            // The level is sent as a ushort, and on remote copies param indexes the shot array.
            MPtSkillChargeBegin.Send(builder, skillId, (ushort)level, v.x, v.y);
            CostSkillPower();
            // The shot aims at the player position plus v, so v (1,0) targets one unit to the
            // right.
            shot[level].m_targetPosition = localPlayer.transform.position + v;
            shot[level].Shot();
        }
        else
        {
            shot[param].m_targetPosition = localPlayer.transform.position + v;
            shot[param].Shot();
        }
    }
}
