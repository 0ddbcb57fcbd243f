/*
 * Queues drop messages and shows them one at a time as DropInfoWindow popups, two seconds apart.
 * ShowMessage runs on the ShowMessage event, fills the static queue and calls ShowDropItems.
 * ShowDropItems starts a repeating OpenDropItemWindow timer only while isCountDown is true. Each
 * tick dequeues one entry, and once the queue is empty the timer sets isCountDown back to true and
 * cancels itself.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DropItemsManager : MMonoBehaviour
{
    public static DropItemsManager instance;
    static Queue<MessageWindowInfo> s_DropItems = new Queue<MessageWindowInfo>();
    public static bool isCountDown = true;
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        RegisterEvent(EventID.ShowMessage, new EventCallback(ShowMessage));
    }

    /// <summary>
    /// The repeat timer goes with this object, so the next instance may start its own.
    /// </summary>
    protected override void OnDestroyCallback()
    {
        isCountDown = true;
    }
    public void ShowDropItems()
    {
        if (s_DropItems.Count != 0)
        {
            if (isCountDown)
            {
                isCountDown = false;
                // The first tick is immediate, then one every 2 s: three queued messages open at
                // 0, 2 and 4 s, and the 6 s tick finds the queue empty and stops.
                InvokeRepeating("OpenDropItemWindow", 0, 2.0f);
            }
        }
    }

    void OpenDropItemWindow()
    {
        if (s_DropItems.Count != 0)
        {
            MessageWindowInfo messageWindowInfo = s_DropItems.Dequeue();
            UIMixedManager.OpenUIWindow<DropInfoWindow>(null,messageWindowInfo.textMassage,messageWindowInfo.itemKey,messageWindowInfo.itemId);
        }
        else
        {
            isCountDown = true;
            CancelInvoke();
        }
    }
    
    public void AddDropItemsQueue(MessageWindowInfo messsageWindowInfo)
    {
        s_DropItems.Enqueue(messsageWindowInfo);
    }

    void ShowMessage(params object[] args)
    {
        if (args.Length > 0)
        {
            MessageWindowInfo messageWindowInfo = new MessageWindowInfo();
            messageWindowInfo.textMassage=args[0].ToString();
            // args is expected to hold a message, a boxed ulong key and a boxed int id, in that
            // order, since unboxing needs the exact types.
            messageWindowInfo.itemKey = (ulong)args[1];
            messageWindowInfo.itemId = (int)args[2];
            AddDropItemsQueue(messageWindowInfo);
            ShowDropItems();
        }
    }
}
