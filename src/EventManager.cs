using System.Collections.Generic;

/// <summary>
/// 事件回调
/// </summary>
/// <param name="args">事件参数</param>
public delegate void EventCallback(params object[] args);

/// <summary>
/// Global event bus: maps event ids (EventID) to the callbacks registered for them.
/// </summary>
public static class EventManager
{
    /// <summary>
    /// Every callback registered for an id, in registration order. The same callback registered
    /// twice is kept twice, and each RemoveEvent drops one of them.
    /// </summary>
    private static Dictionary<int, List<EventCallback>> dicEvent = new Dictionary<int, List<EventCallback>>();

    /// <summary>
    /// 添加事件监听
    /// </summary>
    public static void RegisterEvent(int id, EventCallback cb)
    {
        List<EventCallback> list;
        if (!dicEvent.TryGetValue(id, out list))
        {
            list = new List<EventCallback>();
            dicEvent[id] = list;
        }
        list.Add(cb);
    }

    /// <summary>
    /// 移除事件监听
    /// </summary>
    public static void RemoveEvent(int id, EventCallback cb)
    {
        List<EventCallback> list;
        if (dicEvent.TryGetValue(id, out list))
        {
            list.Remove(cb);
            if (list.Count == 0)
            {
                dicEvent.Remove(id);
            }
        }
    }

    /// <summary>
    /// 派发事件
    /// </summary>
    public static void CallEvent(int id, params object[] args)
    {
        List<EventCallback> list;
        if (!dicEvent.TryGetValue(id, out list))
        {
            return;
        }

        // Callbacks may register or remove callbacks while the event runs, so the loop goes over a
        // copy. One removed during this call is skipped if it has not run yet; one added during
        // this call runs from the next call on.
        EventCallback[] callbacks = list.ToArray();
        for (int i = 0; i < callbacks.Length; i++)
        {
            if (!list.Contains(callbacks[i]))
            {
                continue;
            }
            callbacks[i](args);
        }
    }
}
