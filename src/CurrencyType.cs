/*
 * Holds fixed integer codes for four currency kinds, numbered one through four.
 */
using UnityEngine;
using TMPro;

public class CurrencyType
{
    public const int Gold = 1;
    public const int Stone = 2;
    public const int Diamond = 3;
    public const int SkillPage = 4;
}
