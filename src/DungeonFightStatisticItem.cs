/*
 * One row of the damage statistics: a player name plus total, elite and normal damage, each shown
 * as a number and as a slider filled to that player's share of the group total.
 */
using UnityEngine;
using UnityEngine.UI;

[XLua.LuaCallCSharp]
public class DungeonFightStatisticItem : MonoBehaviour
{
    [SerializeField]
    public Text txtName;
    [SerializeField]
    public Text txtTotalDamage;
    [SerializeField]
    public Text txtEliteDamage;
    [SerializeField]
    public Text txtNormalDamage;

    [SerializeField]
    public Slider sliderTotalDamage;
    [SerializeField]
    public Slider sliderEliteDamage;
    [SerializeField]
    public Slider sliderNormalDamage;

    public void SetName(string name)
    {
        txtName.text = name;
    }

    public void SetTotalDamage(int damage, int totalDamage)
    {
        txtTotalDamage.text = damage.ToString();
        // Share is damage divided by total, so 300 of 1200 gives 0.25; a total of 0 gives 0
        // instead of dividing by zero.
        sliderTotalDamage.value = totalDamage != 0 ? (float)damage / (float)totalDamage : 0f;
    }
    public void SetEliteDamage(int damage, int totalDamage)
    {
        txtEliteDamage.text = damage.ToString();
        sliderEliteDamage.value = totalDamage != 0 ? (float)damage / (float)totalDamage : 0f;
    }
    public void SetNormalDamage(int damage, int totalDamage)
    {
        txtNormalDamage.text = damage.ToString();
        sliderNormalDamage.value = totalDamage != 0 ? (float)damage / (float)totalDamage : 0f;
    }
}
