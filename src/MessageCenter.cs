/*
 * Game-wide events keyed by eGameLogicEventType. Each key holds one delegate that combines its
 * listeners, and the key is dropped once its last listener is removed. A post calls the listeners
 * present when it starts, so a listener may remove itself; posting a key with no listener does
 * nothing.
 */
using System.Collections.Generic;

public delegate void Event_CallBack(object sender);

public class MessageCenter : SingletonMonoBehaviour<MessageCenter>
{
    private Dictionary<eGameLogicEventType, Event_CallBack> mEventDic = new Dictionary<eGameLogicEventType, Event_CallBack>();

    public void AddEventListener(eGameLogicEventType type, Event_CallBack listener)
    {
        Event_CallBack callBack;
        mEventDic.TryGetValue(type, out callBack);
        mEventDic[type] = callBack + listener;
    }

    public void RemoveEventListener(eGameLogicEventType type, Event_CallBack listener)
    {
        Event_CallBack callBack;
        if (mEventDic.TryGetValue(type, out callBack))
        {
            callBack -= listener;
            if (callBack == null)
            {
                mEventDic.Remove(type);
            }
            else
            {
                mEventDic[type] = callBack;
            }
        }
    }

    public bool EventListContainsKey(eGameLogicEventType type)
    {
        return mEventDic.ContainsKey(type);
    }

    public void PostEvent(eGameLogicEventType type, object sender)
    {
        Event_CallBack callBack;
        if (mEventDic.TryGetValue(type, out callBack))
        {
            callBack(sender);
        }
    }
}
