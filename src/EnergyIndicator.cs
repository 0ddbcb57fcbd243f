/*
 * Holds a reference to an energy text; its Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

[XLua.LuaCallCSharp]
public class EnergyIndicator : MonoBehaviour {

    public Text energyText;

    void Start () {
        
    }
	
	void Update () {
		
	}
}
