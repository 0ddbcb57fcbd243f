/*
 * Holds the UI references for one attribute row of equipment enhancement.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipEnhanceAttrItem : MonoBehaviour
{
    // 属性名称
    public Text textAttr;
    // 属性图标
    public Image imageAttr;
    // 强化前属性
    public Text textLeft;
    // 强化后属性
    public Text textRight;
}
