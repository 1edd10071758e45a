/*
 * Counts rewarded-ad views per feature in PlayerPrefs and hands each finished view back to its
 * caller. Each Add method registers a MessageCenter listener when the key is absent, overwrites
 * the stored callback, opens an ad placement and sends a custom statistics event. When the event
 * fires, the handler removes its listener, runs the callback and bumps a counter stored under the
 * enum name. At the feature's threshold it resets that counter to 0 and stores today's date under
 * name + "_S". GetGameAdBool compares that stamp with today.
 */
using UnityEngine;

public class GiftBagController : Singleton<GiftBagController>
{
    #region 游戏中免费礼包
    /// <summary>
    /// Only the latest callback passed to AddGameADEvent is kept, and the handler clears it after
    /// one call.
    /// </summary>
    private EventDelegate.Callback GameADCallback;
    /// <summary>
    /// Returns true when no stamp exists or the stamp differs from today's short date string. For
    /// example, a stamp written earlier today gives false until the date changes. The string
    /// depends on the current culture's date format, so stamps written under another format may
    /// also compare unequal.
    /// </summary>
    public bool GetGameAdBool(eGameLogicEventType type)
    {
        bool Sturt = false;
        string key = System.Enum.GetName(typeof(eGameLogicEventType), type);
        if (!PlayerPrefs.HasKey(key + "_S"))
        {
            Sturt = true;
        }
        else
        {
            Sturt = PlayerPrefs.GetString(key + "_S") != System.DateTime.Now.ToShortDateString().ToString();
        }
        return Sturt;
    }

    public void AddGameADEvent(EventDelegate.Callback _Event)
    {
        // No ad is opened while the stored PlayGameAd count is 10 or more.
        if (PlayerPrefs.HasKey("PlayGameAd"))
        {
            if (PlayerPrefs.GetInt("PlayGameAd") >= 10)
            {
                return;
            }
        }
        // The listener is added only when MessageCenter reports no entry for this event type, so
        // repeated clicks do not register the handler twice.
        if (!SingletonMonoBehaviour<MessageCenter>.Instance.EventListContainsKey(eGameLogicEventType.PlayGameAd))
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.PlayGameAd, PlayGameAdEvent);//打开广告界面
        }
        // A second call before the event fires replaces the earlier callback.
        GameADCallback = _Event;
        ADManager.Instance.OpenAd("skin");
        ADManager.Instance.TJCustomEvent("mhhl_AD_all");
    }

    public void RemoveGameADEvent()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.PlayGameAd, PlayGameAdEvent);
    }

    private void PlayGameAdEvent(object o)
    {
        // Removing the listener first makes each registration serve a single ad completion, so the
        // next view needs another AddGameADEvent call.
        RemoveGameADEvent();
        // When today is already stamped, the view neither runs the callback nor changes the count,
        // and the callback stays stored.
        if (!GetGameAdBool(eGameLogicEventType.PlayGameAd))
        {
            return;
        }
        string key = System.Enum.GetName(typeof(eGameLogicEventType), eGameLogicEventType.PlayGameAd);
        int count = 0;
        if (GameADCallback != null)
        {
            GameADCallback();
            GameADCallback = null;
        }
        // A missing key counts the first view as 1 without checking the threshold; later views
        // take the else branch. With threshold 10, views 1..10 store 1..10, and the tenth resets
        // the count and stamps today.
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);
        }
        else
        {
            count = PlayerPrefs.GetInt(key);
            count++;
            PlayerPrefs.SetInt(key, count);
            GameAdPlayEnd(count);
        }
    }

    private void GameAdPlayEnd(int count)
    {
        if (count < 10) { return; }
        string key = System.Enum.GetName(typeof(eGameLogicEventType), eGameLogicEventType.PlayGameAd);
        // Resetting to 0 keeps the key present, so the next day's first view increments to 1
        // through the handler's else branch.
        PlayerPrefs.SetInt(key, 0);
        PlayerPrefs.SetString(key + "_S", System.DateTime.Now.ToShortDateString().ToString());
        // Unlocks every AdLock under the object named "UI Root" that is found at this moment.
        checkDeep(GameObject.Find("UI Root").transform);
    }

    /// <summary>
    /// Walks t and all its descendants depth-first and calls SetLockSturt(false) on each AdLock
    /// found; the recursion is as deep as the hierarchy.
    /// </summary>
    private void checkDeep(Transform t)
    {
        if (t.GetComponent<AdLock>())
        {
            t.GetComponent<AdLock>().SetLockSturt(false);
        }
        if (t.childCount > 0)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                Transform chid = t.transform.GetChild(i);
                checkDeep(chid);
            }
        }
    }
    #endregion

    #region 女孩换装
    /// <summary>
    /// Callback for the girl costume flow, with the same single-use rules as GameADCallback.
    /// </summary>
    private EventDelegate.Callback GrilCostumeAd;
    public void AddGrilCostumeAdEvent(EventDelegate.Callback _Event)
    {
        // Unlike AddGameADEvent, there is no count limit before the ad opens.
        if (!SingletonMonoBehaviour<MessageCenter>.Instance.EventListContainsKey(eGameLogicEventType.PlayGrilCostumeAd))
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.PlayGrilCostumeAd, PlayGrilCostumeAdEvent);//打开广告界面
        }
        GrilCostumeAd = _Event;
        ADManager.Instance.OpenAd("gift_mfzs");
        ADManager.Instance.TJCustomEvent("mhhl_AD_gril");
    }

    public void RemoveGrilCostumeAdEvent()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.PlayGrilCostumeAd, PlayGrilCostumeAdEvent);
    }

    /// <summary>
    /// Follows the same flow as PlayGameAdEvent with a threshold of 5: views 1..5 store 1..5, and
    /// the fifth resets the count and stamps the date.
    /// </summary>
    private void PlayGrilCostumeAdEvent(object o)
    {
        RemoveGrilCostumeAdEvent();
        if (!GetGameAdBool(eGameLogicEventType.PlayGrilCostumeAd))
        {
            return;
        }
        string key = System.Enum.GetName(typeof(eGameLogicEventType), eGameLogicEventType.PlayGrilCostumeAd);
        int count = 0;
        if (GrilCostumeAd != null)
        {
            GrilCostumeAd();
            GrilCostumeAd = null;
        }
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);
        }
        else
        {
            count = PlayerPrefs.GetInt(key);
            count++;
            PlayerPrefs.SetInt(key, count);
            GrilCostumeAdPlayEnd(count);
        }
    }

    private void GrilCostumeAdPlayEnd(int count)
    {
        if (count < 5) { return; }
        string key = System.Enum.GetName(typeof(eGameLogicEventType), eGameLogicEventType.PlayGrilCostumeAd);
        PlayerPrefs.SetInt(key, 0);
        PlayerPrefs.SetString(key + "_S", System.DateTime.Now.ToShortDateString().ToString());
        // The unlock walk runs only when the changes-clothes panel exists, and it covers only that
        // panel's subtree.
        if (Singleton<Game.ChangesClothes.ChangesClothesController>.Instance.mChangesClothesPanel)
        {
            checkDeep(Singleton<Game.ChangesClothes.ChangesClothesController>.Instance.mChangesClothesPanel.transform);
        }
    }
    #endregion

    #region 男孩换装
    private EventDelegate.Callback BoyCostumeAd;
    public void AddBoyCostumeAdEvent(EventDelegate.Callback _Event)
    {
        if (!SingletonMonoBehaviour<MessageCenter>.Instance.EventListContainsKey(eGameLogicEventType.PlayBoyCostumeAd))
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.PlayBoyCostumeAd, PlayBoyCostumeAdEvent);//打开广告界面
        }
        BoyCostumeAd = _Event;
        ADManager.Instance.OpenAd("gift_mfzs");
        ADManager.Instance.TJCustomEvent("mhhl_AD_boy");
    }

    public void RemoveBoyCostumeAdEvent()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.PlayBoyCostumeAd, PlayBoyCostumeAdEvent);
    }

    /// <summary>
    /// Unlike the girl handler, this one does not check the daily date.
    /// </summary>
    private void PlayBoyCostumeAdEvent(object o)
    {
        // The listener is removed first, as in the other handlers; this flow shares the threshold
        // of 5 but keeps its own PlayBoyCostumeAd key.
        RemoveBoyCostumeAdEvent();
        string key = System.Enum.GetName(typeof(eGameLogicEventType), eGameLogicEventType.PlayBoyCostumeAd);
        int count = 0;
        if (BoyCostumeAd != null)
        {
            BoyCostumeAd();
            BoyCostumeAd = null;
        }
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);
        }
        else
        {
            count = PlayerPrefs.GetInt(key);
            count++;
            PlayerPrefs.SetInt(key, count);
            BoyCostumeAdPlayEnd(count);
        }
    }

    private void BoyCostumeAdPlayEnd(int count)
    {
        // The stamp written here is read only by callers of GetGameAdBool for this event type,
        // because this flow's handler never checks it.
        if (count < 5) { return; }
        string key = System.Enum.GetName(typeof(eGameLogicEventType), eGameLogicEventType.PlayBoyCostumeAd);
        PlayerPrefs.SetInt(key, 0);
        PlayerPrefs.SetString(key + "_S", System.DateTime.Now.ToShortDateString().ToString());
        if (Singleton<Game.ChangesClothes.ChangesClothesController>.Instance.mChangesClothesPanel)
        {
            checkDeep(Singleton<Game.ChangesClothes.ChangesClothesController>.Instance.mChangesClothesPanel.transform);
        }
    }

    #endregion

    #region 化妆间

    private EventDelegate.Callback MakeupAd;
    public void AddMakeupAdEvent(EventDelegate.Callback _Event)
    {
        if (!SingletonMonoBehaviour<MessageCenter>.Instance.EventListContainsKey(eGameLogicEventType.PlayMakeupAd))
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.PlayMakeupAd, PlayMakeupAdEvent);//打开广告界面
        }
        MakeupAd = _Event;
        ADManager.Instance.OpenAd("home_mfzs");
        ADManager.Instance.TJCustomEvent("mhhl_AD_makeup");
    }

    public void RemoveMakeupAdEvent()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.PlayMakeupAd, PlayMakeupAdEvent);
    }

    /// <summary>
    /// As with the boy handler, there is no daily-date check here.
    /// </summary>
    private void PlayMakeupAdEvent(object o)
    {
        RemoveMakeupAdEvent();
        string key = System.Enum.GetName(typeof(eGameLogicEventType), eGameLogicEventType.PlayMakeupAd);
        int count = 0;
        if (MakeupAd != null)
        {
            MakeupAd();
            MakeupAd = null;
        }
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);
        }
        else
        {
            count = PlayerPrefs.GetInt(key);
            count++;
            PlayerPrefs.SetInt(key, count);
            MakeupAdPlayEnd(count);
        }
    }
    private void MakeupAdPlayEnd(int count)
    {
        // Threshold 3: views 1..3 store 1..3, and the third resets the count, stamps today and
        // unlocks AdLocks under the hairdressing panel if it exists.
        if (count < 3) { return; }
        string key = System.Enum.GetName(typeof(eGameLogicEventType), eGameLogicEventType.PlayMakeupAd);
        PlayerPrefs.SetInt(key, 0);
        PlayerPrefs.SetString(key + "_S", System.DateTime.Now.ToShortDateString().ToString());
        if (Singleton<Game.Hairdressing.HairdressingController>.Instance.mHairdressingPanel)
        {
            checkDeep(Singleton<Game.Hairdressing.HairdressingController>.Instance.mHairdressingPanel.transform);
        }
    }
    #endregion

    #region 婚礼地毯
    /// <summary>
    /// 结婚类型， true 进游戏， false  签到
    /// </summary>
    public void AddWeddingAdEvent(EventDelegate.Callback callback,bool isGameIn = false)
    {
        if (!SingletonMonoBehaviour<MessageCenter>.Instance.EventListContainsKey(eGameLogicEventType.PlayWeddingAd))
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.PlayWeddingAd, PlayWeddingAdEvent);//打开广告界面
        }
        weddingCallback = callback;
        ADManager.Instance.OpenAd(isGameIn? "dj_mfzs": "activity_mfzs");
        ADManager.Instance.TJCustomEvent(isGameIn ? "mhhl_AD_marry_rug" : "mhhl_AD_marry");
    }

    public void RemoveWeddingAdEvent()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.PlayWeddingAd, PlayWeddingAdEvent);
    }

    private EventDelegate.Callback weddingCallback;
    private void PlayWeddingAdEvent(object o)
    {
        string key = System.Enum.GetName(typeof(eGameLogicEventType), eGameLogicEventType.PlayWeddingAd);
        int count = 0;
        // The callback runs before any bookkeeping and is not checked for null, so
        // AddWeddingAdEvent must have stored one before the event fires; it is not cleared
        // afterwards.
        weddingCallback();

        // Here the listener is removed only after the callback and the count update. Both branches
        // call WeddingAdPlayEnd, so every view resets the count to 0 and stamps today.
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);
            RemoveWeddingAdEvent();
            WeddingAdPlayEnd(1);
        }
        else
        {
            count = PlayerPrefs.GetInt(key);
            count++;
            PlayerPrefs.SetInt(key, count);
            RemoveWeddingAdEvent();
            WeddingAdPlayEnd(count);
        }
    }
    private void WeddingAdPlayEnd(int count)
    {
        // With a threshold of 1, every wedding ad stamps the date, the first one too.
        if (count < 1) { return; }
        string key = System.Enum.GetName(typeof(eGameLogicEventType), eGameLogicEventType.PlayWeddingAd);
        PlayerPrefs.SetInt(key, 0);
        PlayerPrefs.SetString(key + "_S", System.DateTime.Now.ToShortDateString().ToString());
    }
    #endregion


}
