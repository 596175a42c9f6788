// Stand-in for NGUI's EventDelegate (store package, not available here): a callback, or a target's method by name as set in the Inspector.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback _callback;
    private readonly MonoBehaviour _target;
    private readonly string _methodName;

    public EventDelegate(Callback call)
    {
        _callback = call;
    }

    // The Inspector's form (target + method name); the method may be of any visibility.
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        _target = target;
        _methodName = methodName;
    }

    public bool Execute()
    {
        if (_callback != null)
        {
            _callback();
            return true;
        }
        if (_target == null || string.IsNullOrEmpty(_methodName))
        {
            return false;
        }
        MethodInfo method = null;
        for (System.Type type = _target.GetType(); type != null && method == null; type = type.BaseType)
        {
            method = type.GetMethod(_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
        }
        if (method == null)
        {
            Debug.LogError("EventDelegate: " + _target.GetType().Name + " has no method " + _methodName + "()");
            return false;
        }
        method.Invoke(_target, null);
        return true;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        foreach (EventDelegate del in list)
        {
            if (del != null && del._callback != null && del._callback.Equals(callback))
            {
                return del;
            }
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        list.Clear();
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        // A copy, so a callback may change the list (e.g. EventDelegate.Set) while it runs.
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
            {
                del.Execute();
            }
        }
    }
}
