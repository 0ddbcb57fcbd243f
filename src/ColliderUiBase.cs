/*
 * Opens the window named by windowName, passing param, when the local player's collider enters
 * this 2D trigger.
 */
using UnityEngine;

public class ColliderUiBase : MonoBehaviour 
{
    public int param;
    public string windowName = string.Empty;

    void OnTriggerEnter2D(Collider2D col)
    {
        if( col.CompareTag(MTag.LocalPlayer) )
        {
            UIMixedManager.OpenUIWindow(windowName, null, param);
        }
    }
}
