/*
 * Records the event and protocol handlers it registers, allowing several per id, so that
 * RemoveAllEventAndMsg can remove them all from EventManager and MProtocolManager. Having no Unity
 * lifecycle, it removes nothing by itself; whoever holds it must call RemoveAllEventAndMsg.
 */
using UnityEngine;
using System.Collections.Generic;

public class MObject
{
    Dictionary<int, List<EventCallback>> _dicEvent;
    Dictionary<ushort, List<ProtocalHander>> _dicMsg;

    private Dictionary<int, List<EventCallback>> dicEvent
    {
        get
        {
            if (_dicEvent == null)
            {
                _dicEvent = new Dictionary<int, List<EventCallback>>();
            }
            return _dicEvent;
        }
    }

    /// <summary>
    /// Registering the same callback twice stores it twice and passes it to EventManager twice.
    /// </summary>
    public void RegisterEvent(int id, EventCallback cb)
    {
        if (dicEvent.ContainsKey(id))
        {
            dicEvent[id].Add(cb);
        }
        else
        {
            dicEvent[id] = new List<EventCallback>() { cb };
        }

        EventManager.RegisterEvent(id, cb);
    }

    /// <summary>
    /// The removal is passed to EventManager even when this object holds nothing for the id.
    /// </summary>
    public void RemoveEvent(int id, EventCallback cb)
    {
        if (dicEvent.ContainsKey(id))
        {
            dicEvent[id].Remove(cb);
        }
        EventManager.RemoveEvent(id, cb);
    }

    public void RemoveAllEvent()
    {
        if (_dicEvent == null)
        {
            return;
        }

        foreach (var listkv in _dicEvent)
        {
            foreach (var cb in listkv.Value)
            {
                EventManager.RemoveEvent(listkv.Key, cb);
            }
        }
        // The dictionary is cleared only after every stored callback has been removed from
        // EventManager.
        _dicEvent.Clear();
    }

    private Dictionary<ushort, List<ProtocalHander>> dicMsg
    {
        get
        {
            if (_dicMsg == null)
            {
                _dicMsg = new Dictionary<ushort, List<ProtocalHander>>();
            }
            return _dicMsg;
        }
    }

    public void RegisterMsg(ushort id, ProtocalHander cb)
    {
        if (dicMsg.ContainsKey(id))
        {
            dicMsg[id].Add(cb);
        }
        else
        {
            dicMsg[id] = new List<ProtocalHander>() { cb };
        }
        // Each registration is passed on to MProtocolManager, whether or not the id already held
        // handlers.
        MProtocolManager.Register(id, cb);
    }

    public void RemoveMsg(ushort id, ProtocalHander cb)
    {
        if (dicMsg.ContainsKey(id))
        {
            dicMsg[id].Remove(cb);
        }
        MProtocolManager.Remove(id, cb);
    }

    public void RemoveAllMsg()
    {
        if (_dicMsg == null)
        {
            return;
        }

        foreach (var listkv in dicMsg)
        {
            foreach (var cb in listkv.Value)
            {
                MProtocolManager.Remove(listkv.Key, cb);
            }
        }
        // The dictionary is cleared only after every stored handler has been removed from
        // MProtocolManager.
        dicMsg.Clear();
    }

    public void RemoveAllEventAndMsg()
    {
        RemoveAllEvent();
        RemoveAllMsg();
    }
}
