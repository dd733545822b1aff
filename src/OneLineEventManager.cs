using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Named events between the one-line puzzle's scripts. Listeners do not outlive their scene: one
/// whose object has been destroyed is dropped instead of called.
/// </summary>
public static class OneLineEventManager
{
    static Dictionary<string, List<UnityAction<EventInfo>>> listeners = new Dictionary<string, List<UnityAction<EventInfo>>>();

    public static void StartListening(string eventName, UnityAction<EventInfo> listener)
    {
        List<UnityAction<EventInfo>> list;
        if (!listeners.TryGetValue(eventName, out list))
        {
            list = new List<UnityAction<EventInfo>>();
            listeners.Add(eventName, list);
        }
        list.Add(listener);
    }

    public static void TriggerEvent(string eventName, EventInfo info)
    {
        List<UnityAction<EventInfo>> list;
        if (!listeners.TryGetValue(eventName, out list))
        {
            return;
        }
        list.RemoveAll(IsGone);
        // A copy, because a listener may start listening or trigger further events.
        foreach (UnityAction<EventInfo> listener in list.ToArray())
        {
            listener(info);
        }
    }

    static bool IsGone(UnityAction<EventInfo> listener)
    {
        object target = listener.Target;
        return target is UnityEngine.Object && (UnityEngine.Object)target == null;
    }
}
