/*
 * Runs a callback on the persistent instance's coroutines, either after some seconds or once a
 * condition becomes true. An exception from the callback is caught and logged with its message,
 * method name and target, so it does not propagate. Awake must have run before Instance is used.
 * Pending tasks stop if this GameObject is destroyed.
 */
using System;
using UnityEngine;
using System.Collections;

public class DelayedTask : MonoBehaviour
{
    public static DelayedTask Instance;
    public delegate void DelayedTaskDelegate();

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this.gameObject);

    }

    public void AddDelayedTask(DelayedTaskDelegate task, float seconds)
    {
        StartCoroutine(WaitForS(task, seconds));
    }

    IEnumerator WaitForS(DelayedTaskDelegate task, float seconds)
    {
        // WaitForSeconds counts scaled time, so a timeScale of 0 holds the task until time runs
        // again.
        yield return new WaitForSeconds(seconds);
        try
        {
            if (task != null)
                task();
        }
        catch (Exception e)
        {

            string targetName = "null";
            // task cannot be null here, because a null task is skipped and never throws.
            if (task.Target != null)
            {
                targetName = task.Target.ToString();
            }
            Debug.LogError("  协程终止，异常：  " + e.Message + "\t  异常task.Method.Name：  " + task.Method.Name + "\t  异常task.Target：  " + targetName);
        }


    }
    public void AddDelayedTask(DelayedTask.DelayedTaskDelegate task, Func<bool> condition)
    {
        this.StartCoroutine(this.WaitForUntil(task, condition));
    }
    private IEnumerator WaitForUntil(DelayedTask.DelayedTaskDelegate task, Func<bool> condition)
    {
        // WaitUntil checks condition once per frame. A null task still waits and then does
        // nothing.
        yield return new WaitUntil(condition);
        try
        {
            if (task != null)
                task();
        }
        catch (Exception e)
        {

            string targetName = "null";
            if (task.Target != null)
            {
                targetName = task.Target.ToString();
            }
            Debug.LogError("  协程终止，异常：  " + e.Message + "\t  异常task.Method.Name：  " + task.Method.Name + "\t  异常task.Target：  " + targetName);
        }
    }
}
