/*
 * Keeps a registry of callbacks keyed by event name. Each name has one EventArg whose delegate
 * combines every listener added for it. Adding and removing search the list by name one entry at a
 * time, and an entry is deleted once its last listener is removed. Dispatching a name with no
 * entry does nothing.
 */
using System;
using System.Collections.Generic;

public class EventArg : EventArgs
{
	public string ArgName;
	public Event_CallBack CallBack;
}

public class EventManager
{
	private static EventManager eventManager = new EventManager();

	List<EventArg> callbackList ;

	//定义一个数组，将所有的通知事件都记录在这个数组里

	public static EventManager GetInstance
	{
		get { return eventManager; }
	}
	private EventManager()
	{
		callbackList = new List<EventArg>();
	}

	public void AddEventListener(string eventName, Event_CallBack listener)
	{
		//从这个列表中查找是否已经已经注册了相同的事件
		var tempEventMsg = callbackList.Find((EventArg a)=>{return a.ArgName == eventName;});
		if (tempEventMsg == null)
		{
			tempEventMsg = new EventArg();
			tempEventMsg.ArgName = eventName;
			tempEventMsg.CallBack = listener;
            callbackList.Add(tempEventMsg);
		}
		else
		{
			// Adding the same listener twice chains it twice, so it runs twice per dispatch until
			// it is removed twice.
			tempEventMsg.CallBack += listener;
		}
	}
    public void RemoveEventListener(string eventName, Event_CallBack listener)
	{
        //从这个列表中查找是否已经已经注册了相同的事件
		EventArg tempEventMsg = callbackList.Find((EventArg a)=>{return a.ArgName == eventName;});
		if (tempEventMsg != null)
		{
            tempEventMsg.CallBack -= listener;

			if (tempEventMsg.CallBack == null)
			{
				callbackList.Remove(tempEventMsg);
			}
		}
	}
	public void DispatchEvent (string eventName, System.Object sender = null)
	{
		var tempEventMsg = callbackList.Find((EventArg a) => { return a.ArgName == eventName; });
		if (tempEventMsg != null)
		{
			tempEventMsg.CallBack(sender);
		}
	}
}
