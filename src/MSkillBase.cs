/*
 * Base for player skills. Init binds the skill to its player and copies that player's local flag.
 * On the local copy only, Begin sends a skill-begin packet with the point's x and y and then
 * spends skill power. Subclasses override Begin and decide whether to call the base version, and
 * when.
 */
using UnityEngine;

/// <summary>
/// 技能基类
/// </summary>
public class MSkillBase : MMonoBehaviour
{
    public int skillId;
    public int skillType;
    public int cost;

    protected Player localPlayer;

    protected MButton btnShot;

    protected Animator animator;

    public bool isLocal;

    /// <summary>
    /// This one 1024-byte builder is passed to every packet this skill sends.
    /// </summary>
    protected FlatBufferBuilder builder = new FlatBufferBuilder(1024);

    protected virtual void Start()
    {
    }

    public virtual void Init(Player player)
    {
        animator = GetComponent<Animator>();
        localPlayer = player;
        isLocal = player.isLocal;
    }

    public virtual void Begin(Vector3 v, int param = 0)
    {
        if (isLocal)
        {
            MPtSkillBegin.Send(builder, skillId, v.x, v.y);
            CostSkillPower();
        }
    }

    protected virtual void CostSkillPower()
    {
        // No skill power is spent while in the main scene.
        if (MonoSingleton<MSceneManager>.instance.isInMainScene) return;
        DataMgr.playerData.ChangeSkillPower(-cost);
    }

    public void SetBtnShot(MButton btn)
    {
        btnShot = btn;
    }

    public float GetCDTimeSeconds()
    {
        return MConfig.Config.player_skill[skillId].cd;
    }
}
