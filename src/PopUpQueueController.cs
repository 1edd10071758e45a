/*
 * Queues window-opening callbacks in arrival order and skips one already queued. Each PopUpWindow
 * call runs only the oldest, and an empty queue does nothing.
 */
using UnityEngine;
using System.Collections;

public class PopUpQueueController : Singleton<PopUpQueueController>
{
    private System.Collections.Queue mQueue = new System.Collections.Queue();
    public void AddWindowQueue(EventDelegate.Callback _Event)
    {
        // Delegate equality matches target and method.
        if (mQueue.Contains(_Event))
        {
            return;
        }
        mQueue.Enqueue(_Event);
    }

    public void PopUpWindow()
    {
        Debug.Log("=======================    PopUpWindow");
        if (mQueue.Count <= 0)
        {
            return;
        }
        (mQueue.Dequeue() as EventDelegate.Callback)();
    }
}
