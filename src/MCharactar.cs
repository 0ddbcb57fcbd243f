/*
 * Base for characters that hold hit points, show floating HUD numbers when hp changes, and die
 * once. SetNewHp records the new value, can show the difference through ShowDamage, then calls
 * UpdateHp to resize the hp bar. Die sets hp to zero, returns every pooled object in
 * spawnedPoolObject to its named pool and then calls the OnDying hook.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class MCharactar : MMonoBehaviour
{
    public int hp = 200;
    public int maxHp = 200;
    public bool isLocal;
    public int key;
    public bool isDying = false;
    protected Rigidbody2D rb;

    protected Dictionary<Transform, string> spawnedPoolObject = new Dictionary<Transform, string>();
    public GameObject hpBar;

    public float HpPercent {
        get
        {
            // Computed from hp and maxHp and clamped to 0–1, e.g. 50 / 200 = 0.25; assigning it
            // does nothing.
            return Mathf.Clamp01((float)hp / maxHp);
        }
        set {}
    }

    public bl_HUDText HUDRoot
    {
        get
        {
            return bl_HUDText.Instance;
        }
    }

	protected virtual void Start () {
        rb = GetComponent<Rigidbody2D>();
    }

    public void Die()
    {
        if (isDying)
            return;
        isDying = true;

        if (isLocal)
        {
            // Shows the hp held before it is set to zero below.
            HUDRoot.NewText(hp.ToString(), transform, bl_HUDText.Instance.hurt, 70, 20f, -1, 2.2f, bl_Guidance.Up);
        }
        else
        {
            HUDRoot.NewText(hp.ToString(), transform, bl_HUDText.Instance.monsterCritical, 70, 20f, -1, 2.2f, bl_Guidance.Up);
        }
        SetNewHp(0);

        foreach (KeyValuePair<Transform, string> pair in spawnedPoolObject)
        {
            PoolManager.Pools[pair.Value].Despawn(pair.Key, PoolManager.Pools[pair.Value].transform);
        }
        OnDying();
    }

    protected virtual void OnDying()
    {

    }

    public virtual void SetNewHp(int newHp,bool bShowChange = false)
    {
        // E.g. hp 200 and newHp 150 give -50; a zero difference returns without updating the bar.
        int changedHp = newHp - hp;
        if (changedHp == 0)
            return;
        hp = newHp;
        if (bShowChange)
        {
            ShowDamage(changedHp);
        }
        UpdateHp(hp);
    }

    public void ShowDamage(int damage)
    {
        if(damage > 0)
        {
            HUDRoot.NewText("+"+ damage.ToString(), transform, bl_HUDText.Instance.addHp, 50, 30f, -1, 2.2f, bl_Guidance.Up);
        }
        else if(damage < 0 )
        {
            if (isLocal) //hurt
            {
                HUDRoot.NewText(damage.ToString(), transform, bl_HUDText.Instance.hurt, 50, 30f, -1, 2.2f, bl_Guidance.LeftDown);
            }
            else if (damage < -DataMgr.playerData.finalMaxDamageCache)
            {
                HUDRoot.NewText(damage.ToString(), transform, bl_HUDText.Instance.monsterCritical, 70, 30f, -1, 2.2f, bl_Guidance.Up);
            }
            else if (Random.value > 0.5f)
            {
                HUDRoot.NewText(damage.ToString(), transform, bl_HUDText.Instance.monsterHit, 50, 30f, -1, 2.2f, bl_Guidance.LeftDown);
            }
            else
            {
                HUDRoot.NewText(damage.ToString(), transform, bl_HUDText.Instance.monsterHit, 50, 30f, -1, 2.2f, bl_Guidance.RightDown);
            }
        }
    }

    public virtual void UpdateHp(int newHp)
    {
        if(hpBar != null)
        {
            // The bar's width follows HpPercent, which is taken from the hp field.
            hpBar.transform.localScale = new Vector3(HpPercent, 1, 0f);
        }
    }


}
