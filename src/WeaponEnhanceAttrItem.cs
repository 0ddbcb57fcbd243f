/*
 * Holds references for one attribute row: label, icon, and left and right value texts.
 */
using UnityEngine;

using UnityEngine.UI;

public class WeaponEnhanceAttrItem : MonoBehaviour
{
    public Text textAttr;//武器或者补魔石属性
    public Image imageAttr;//武器或者补魔石属性
    public Text textLeft;
    public Text textRight;
}
