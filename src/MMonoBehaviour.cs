/*
 * A base MonoBehaviour that records the event and protocol handlers it registers, so they can all
 * be removed together, and runs delayed or repeating actions as coroutines. Each Register call
 * records the handler by id and also hands it to EventManager or MProtocolManager. OnDestroy stops
 * coroutines, unregisters everything and then calls OnDestroyCallback for subclasses, so a
 * subclass that overrides OnDestroy needs to call the base version.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MMonoBehaviour : MonoBehaviour
{
    /// <summary>
    /// Holds one callback per event id, created on first use through dicEvent.
    /// </summary>
    Dictionary<int, EventCallback> _dicEvent;
    Dictionary<ushort, ProtocalHander> _dicMsg;

    private Dictionary<int, EventCallback> dicEvent
    {
        get
        {
            if (_dicEvent == null)
            {
                _dicEvent = new Dictionary<int, EventCallback>();
            }
            return _dicEvent;
        }
    }

    /// <summary>
    /// A second registration for an id that is already held is ignored, and the first callback
    /// stays.
    /// </summary>
    public void RegisterEvent(int id, EventCallback cb)
    {
        if (!dicEvent.ContainsKey(id))
        {
            dicEvent[id] = cb;
            EventManager.RegisterEvent(id, cb);
        }
    }

    /// <summary>
    /// The entry is dropped by id, while the cb passed in is what EventManager removes.
    /// </summary>
    public void RemoveEvent(int id, EventCallback cb)
    {
        if (dicEvent.ContainsKey(id))
        {
            dicEvent.Remove(id);
            EventManager.RemoveEvent(id, cb);
        }
    }

    public void RemoveAllEvent()
    {
        if (_dicEvent == null)
        {
            return;
        }

        foreach (var kv in _dicEvent)
        {
            EventManager.RemoveEvent(kv.Key, kv.Value);
        }
        // The dictionary is cleared after the loop because changing it during foreach would throw.
        _dicEvent.Clear();
    }

    private Dictionary<ushort, ProtocalHander> dicMsg
    {
        get
        {
            if (_dicMsg == null)
            {
                _dicMsg = new Dictionary<ushort, ProtocalHander>();
            }
            return _dicMsg;
        }
    }

    public void RegisterMsg(ushort id, ProtocalHander cb)
    {
        if (!dicMsg.ContainsKey(id))
        {
            dicMsg[id] = cb;
            MProtocolManager.Register(id, cb);
        }
    }

    public void RemoveMsg(ushort id, ProtocalHander cb)
    {
        if (dicMsg.ContainsKey(id))
        {
            dicMsg.Remove(id);
            MProtocolManager.Remove(id, cb);
        }
    }

    public void RemoveAllMsg()
    {
        if (_dicMsg == null)
        {
            return;
        }

        foreach (var kv in dicMsg)
        {
            MProtocolManager.Remove(kv.Key, kv.Value);
        }
        dicMsg.Clear();
    }

    public void RemoveAllEventAndMsg()
    {
        RemoveAllEvent();
        RemoveAllMsg();
    }

    protected virtual void OnDestroyCallback()
    {

    }

    protected virtual void OnDestroy()
    {
        // Coroutines are stopped and handlers removed before OnDestroyCallback, so the subclass
        // hook runs once nothing is registered.
        StopAllCoroutines();

        RemoveAllEventAndMsg();
        OnDestroyCallback();
    }

    protected void CancelAllDelay()
    {
        // Unity's overloaded null check makes these calls do nothing on an already destroyed
        // component.
        if (this != null)
        {
            StopAllCoroutines();
        }
    }

    protected void Delay(float time, Action action)
    {
        if (this != null)
        {
            StartCoroutine(ActionWrapper(time, action));
        }
    }

    protected void DelayRepeat(float time, float repeatTime, Action action)
    {
        if (this != null)
        {
            StartCoroutine(RepeatActionWrapper(time, repeatTime, action));
        }
    }

    IEnumerator ActionWrapper(float time, Action action)
    {
        yield return new WaitForSeconds(time);
        action();
    }

    /// <summary>
    /// Repeats until the coroutines are stopped, as CancelAllDelay or destruction does; for
    /// example, time 1 and repeatTime 0.5 run the action at 1, 1.5 and 2 s, and so on.
    /// </summary>
    IEnumerator RepeatActionWrapper(float time, float repeatTime, Action action)
    {
        yield return new WaitForSeconds(time);
        while (true)
        {
            action();
            yield return new WaitForSeconds(repeatTime);
        }
    }
}
