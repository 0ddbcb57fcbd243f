/*
 * A base for UI panels: Init and DestroyUI forward to the OnInit and OnUIDestroy hooks that
 * subclasses override.
 */
using UnityEngine;

public class UIBase : MMonoBehaviour
{
    public string UIName;
    public virtual void OnInit()

    {

    }
    public void DestroyUI()
    {
        OnUIDestroy();
    }

    protected virtual void OnUIDestroy()
    {
    }
    public void Init()
    {
        OnInit();
    }
}
