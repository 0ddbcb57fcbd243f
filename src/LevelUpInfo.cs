/*
 * Shows how much the current hero's attributes rose between two levels on a level-up panel.
 * SetData looks up the attribute rows for both levels and writes the level gain. For each of seven
 * stats it then writes the difference into that stat's Text, or hides the Text's parent row when
 * the difference is zero, so only changed stats stay visible.
 */
using MConfig;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpInfo: MonoBehaviour
{
    public Text txtLv;

    public Text txtHp;
    public Text txtAtt;
    public Text txtSpd;
    public Text txtDef;
    public Text txtDex;
    public Text txtCri;
    public Text txtVit;

    /// <summary>
    /// When lvBefore equals lvCurrent, every difference is 0, so all seven stat rows are hidden and
    /// only the "+ 0" level line stays.
    /// </summary>
    public void SetData(int lvBefore, int lvCurrent)
    {
        // The hero is always the player's current role rather than a parameter, so this can only
        // show gains for the active hero.
        int heroID = DataMgr.playerData.roleId;

        MConfig.conf_attr attrBefore = PlayerAttrHelper.GetHeroAttr(heroID, lvBefore);
        MConfig.conf_attr attrCurrent = PlayerAttrHelper.GetHeroAttr(heroID, lvCurrent);

        // Example: lvBefore 3 and lvCurrent 5 shows "+ 2". The level line itself is never hidden.
        txtLv.text = string.Format("+ {0}", lvCurrent - lvBefore);

        // Only element 0 of each stat array is compared. Any nonzero difference, negative ones
        // included, turns the row on with the same "+ " prefix.
        int differ = attrCurrent.att[0] - attrBefore.att[0];
        if (differ == 0)
        {
            // Hiding the parent rather than the Text also hides whatever shares that row, such as
            // a label or icon.
            txtAtt.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            txtAtt.transform.parent.gameObject.SetActive(true);
            txtAtt.text = string.Format("+ {0}", differ);
        }

        differ = attrCurrent.cri[0] - attrBefore.cri[0];
        if (differ == 0)
        {
            txtCri.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            txtCri.transform.parent.gameObject.SetActive(true);
            txtCri.text = string.Format("+ {0}", differ);
        }

        differ = attrCurrent.def[0] - attrBefore.def[0];
        if (differ == 0)
        {
            txtDef.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            txtDef.transform.parent.gameObject.SetActive(true);
            txtDef.text = string.Format("+ {0}", differ);
        }

        differ = attrCurrent.dex[0] - attrBefore.dex[0];
        if (differ == 0)
        {
            txtDex.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            txtDex.transform.parent.gameObject.SetActive(true);
            txtDex.text = string.Format("+ {0}", differ);
        }

        differ = attrCurrent.hp[0] - attrBefore.hp[0];
        if (differ == 0)
        {
            txtHp.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            txtHp.transform.parent.gameObject.SetActive(true);
            txtHp.text = string.Format("+ {0}", differ);
        }

        differ = attrCurrent.spd[0] - attrBefore.spd[0];
        if (differ == 0)
        {
            txtSpd.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            txtSpd.transform.parent.gameObject.SetActive(true);
            txtSpd.text = string.Format("+ {0}", differ);
        }

        differ = attrCurrent.vit[0] - attrBefore.vit[0];
        if (differ == 0)
        {
            txtVit.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            txtVit.transform.parent.gameObject.SetActive(true);
            txtVit.text = string.Format("+ {0}", differ);
        }
    }
}
