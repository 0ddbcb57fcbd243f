/*
 * Holds one attribute row's label, icon, and left and right values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SmithWeaponAttrCell : MonoBehaviour
{
	public Text textAttr;
	public Image imageAttr;
	public Text textLeft;
	public Text textRight;
}
