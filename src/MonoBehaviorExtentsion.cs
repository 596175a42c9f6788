/*
 * Builds coroutines that wait a number of seconds and then invoke an action with up to three
 * arguments, bound when DelayMethod is called. Nothing happens until the result is passed to
 * StartCoroutine. The mono parameter only makes these extension methods and is never read.
 */
using System;
using System.Collections;
using UnityEngine;

public static class MonoBehaviorExtentsion
{
    public static IEnumerator DelayMethod<T1, T2, T3>
        (
            this MonoBehaviour mono,
            float waitTime,
            Action<T1, T2, T3> action,
            T1 t1,
            T2 t2,
            T3 t3
        )
    {
        // WaitForSeconds follows scaled time, so a time scale of 0 keeps the action from running.
        yield return new WaitForSeconds(waitTime);
        action(t1, t2, t3);
    }

    public static IEnumerator DelayMethod<T1, T2>
        (
            this MonoBehaviour mono,
            float waitTime,
            Action<T1, T2> action,
            T1 t1,
            T2 t2
        )
    {
        yield return new WaitForSeconds(waitTime);
        action(t1, t2);
    }

    public static IEnumerator DelayMethod<T>
        (
            this MonoBehaviour mono,
            float waitTime,
            Action<T> action,
            T t
        )
    {
        yield return new WaitForSeconds(waitTime);
        action(t);
    }

    public static IEnumerator DelayMethod
        (
            this MonoBehaviour mono,
            float waitTime,
            Action action
        )
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }
}
