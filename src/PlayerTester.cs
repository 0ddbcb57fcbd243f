/*
 * Raises LocalPlayerLevelUp with the fixed arguments 9999 and 1.
 */
using UnityEngine;

public class PlayerTester : MonoBehaviour {

    public void CallLevelUp()
    {
        int key = 9999;
        int i = 1;
        EventManager.CallEvent(EventID.LocalPlayerLevelUp, key, i);
    }
}
