/*
 * Keeps, per event type, a list of handler and listener pairs. Listen adds a pair unless that
 * exact pair is already listed. TriggerEvent walks a snapshot of the list for the event's runtime
 * type. CancelListener removes every pair of a listener across all types, and ClearAll empties
 * everything.
 */
using System;
using System.Collections.Generic;

//Event bus: handlers are called at once, in the order they listened, for the exact type of the event
public static class Eve
{
    private class Registration
    {
        public Action<BaseEvent> handler;
        public EventListener listener;
    }

    private static Dictionary<Type, List<Registration>> registrations = new Dictionary<Type, List<Registration>>();

    public static void Listen<T>(Action<BaseEvent> handler, EventListener listener) where T : BaseEvent
    {
        List<Registration> list;
        if (!registrations.TryGetValue(typeof(T), out list))
        {
            list = new List<Registration>();
            registrations.Add(typeof(T), list);
        }

        foreach (Registration registration in list)
        {
            // Delegate equality compares target and method, so the same method on the same object
            // counts as a duplicate.
            if (registration.listener == listener && registration.handler == handler)
            {
                return;
            }
        }

        list.Add(new Registration { handler = handler, listener = listener });
    }

    public static void TriggerEvent(BaseEvent e)
    {
        List<Registration> list;
        if (e == null || !registrations.TryGetValue(e.GetType(), out list))
        {
            return;
        }

        //Handlers may listen, cancel or trigger while we go through them
        foreach (Registration registration in list.ToArray())
        {
            // The snapshot keeps the loop valid while the list changes: a pair cancelled by an
            // earlier handler is skipped, and one added mid-dispatch waits for the next trigger.
            if (!list.Contains(registration))
            {
                continue;
            }

            registration.handler(e);
        }
    }

    public static void CancelListener(EventListener listener, string name)
    {
        foreach (List<Registration> list in registrations.Values)
        {
            list.RemoveAll(registration => registration.listener == listener);
        }
    }

    public static void ClearAll()
    {
        foreach (List<Registration> list in registrations.Values)
        {
            list.Clear();
        }
        registrations.Clear();
    }
}
