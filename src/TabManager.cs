/*
 * Keeps a list of tabs, hides every selectedImage on Start and then calls OnInit. OnSelected shows
 * the selected image only for the tab whose button param equals args[0].
 */
using System.Collections.Generic;
using UnityEngine;

public class TabManager : MMonoBehaviour
{
    public List<TabBase> tabBaseList;
    void Start()
    {
        foreach (TabBase i in tabBaseList)
        {
            i.selectedImage.enabled = false;
        }
        OnInit();
    }
    public virtual void Init()
    {
      
    }
    /// <summary>
    /// 删除工作
    /// </summary>
    public void Clear()
    {
        RemoveAllEventAndMsg();
    }
    protected virtual void OnInit(){}
    protected virtual void OnSelected(params object[] args)
    {
        int param = (int)args[0];
        foreach (TabBase i in tabBaseList)
        {
            // The hooks run once per tab: with params 0, 1, 2 and args[0] = 1, OnCheckOthers runs
            // twice and OnCheckSelected once.
            if (i.mButton.param != param)
            {
                OnCheckOthers(args);
                i.selectedImage.enabled = false;
            }
            else
            {
                OnCheckSelected(args);
                i.selectedImage.enabled = true;
            }
        }
    }
    protected virtual void OnCheckSelected(params object[] args) { }
    protected virtual void OnCheckOthers(params object[] args) { }
}
