/*
 * In Awake, sets the sibling Text once to the localized string whose id is the chosen TextID; ATK,
 * for example, looks up text 1030.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagInfoText : MonoBehaviour
{
    public enum TextID
    {
        HP = 1028,
        DEF = 1029,
        ATK = 1030,
        SPD = 1031,
        DEX = 1032,
        VIT = 1033,
        CRI = 1034,
        DMG = 1035
    }

    public TextID textID;

    Text textScript;

    void Awake()
    {
        textScript = GetComponent<Text>();
        textScript.text = Singleton<LanguageHelper>.Instance.GetText((int)textID);
    }
}
