/*
 * Declares an empty class with no members, base type or behaviour.
 */
using UnityEngine;

using UnityEngine.UI;

public class WeaponEnhanceNewWindow { }
