using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds per-character energy keyed by character uid; it is emptied on Start.
/// </summary>
public class SkillInputManager : MonoBehaviour
{
    //per character energy. key is the uid of the character, value is the energy.
    public Dictionary<ulong, int> energyDic = new Dictionary<ulong, int>();

    void Start()
    {
        Clear();
    }

    public void Clear()
    {
        energyDic.Clear();
    }
}
