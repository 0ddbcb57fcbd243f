/*
 * Raises the UiButtonCommand event when the local player enters or leaves this 2D trigger. On
 * entry it sends true, the command and this object; on exit it sends false and only the command.
 */
using UnityEngine;

public class ColliderUiChangeButton : MonoBehaviour 
{
    public ButtonCommand buttonCommand;

    void OnTriggerEnter2D(Collider2D col)
    {
        if( col.CompareTag(MTag.LocalPlayer) )
        {
            EventManager.CallEvent(EventID.UiButtonCommand, true, buttonCommand, gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if( col.CompareTag(MTag.LocalPlayer) )
        {
            EventManager.CallEvent(EventID.UiButtonCommand, false, buttonCommand);
        }
    }
}
