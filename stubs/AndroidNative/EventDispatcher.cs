// Stand-in for Stan's Assets' EventDispatcher: events fire only when dispatch is called (headless; not the real thing).
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDispatcher : MonoBehaviour
{
    Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    public void addEventListener(string eventName, EventHandlerFunction handler)
    {
        Add(eventName, handler);
    }

    public void addEventListener(string eventName, DataEventHandlerFunction handler)
    {
        Add(eventName, handler);
    }

    public void dispatch(string eventName, object data = null)
    {
        if (!listeners.TryGetValue(eventName, out List<Delegate> handlers))
        {
            return;
        }
        CEvent e = new CEvent(data);
        foreach (Delegate handler in handlers.ToArray())
        {
            if (handler is DataEventHandlerFunction withData)
            {
                withData(e);
            }
            else if (handler is EventHandlerFunction plain)
            {
                plain();
            }
        }
    }

    internal override void ResetState()
    {
        base.ResetState();
        listeners = new Dictionary<string, List<Delegate>>();
    }

    void Add(string eventName, Delegate handler)
    {
        if (handler == null)
        {
            return;
        }
        if (!listeners.TryGetValue(eventName, out List<Delegate> handlers))
        {
            handlers = new List<Delegate>();
            listeners[eventName] = handlers;
        }
        handlers.Add(handler);
    }
}
