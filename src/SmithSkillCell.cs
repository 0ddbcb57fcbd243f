/*
 * Holds three Text references for a skill cell and has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmithSkillCell : MonoBehaviour
{
    public Text cdText;
    public Text costText;
    public Text despText;
}
