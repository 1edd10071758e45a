/*
 * Routes rewarded-video requests from the game to the native ad layer and turns the native replies
 * back into game events. OpenAd and IsAdReady pass an ad name to AndroidManager or IOSManager,
 * chosen by runtime platform. The native side answers through AdCheckCallBack and VideoCallBack
 * with a full event name, and EventManager dispatches that name to the four handlers registered in
 * OnEnable. The handlers share CurrentAdname, the readiness flags and Item: a finished video posts
 * reward events and unlocks Item, while a failed check or video removes the GiftBagController ad
 * events. Audio is paused when a listed ad opens and resumed, unless music is off, when its video
 * succeeds or fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ADManager : MonoBehaviour
{
    private static bool isExist;
    private static ADManager _instance;
    public static ADManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ADManager();
            }
            return _instance;
        }
    }
    /// <summary>
    /// The first ADManager to wake survives scene loads and becomes the instance. Every later copy,
    /// such as one placed again in a reloaded scene, destroys its own GameObject, so the static
    /// flag leaves one live manager.
    /// </summary>
    void Awake()
    {
        if (!isExist)
        {
            DontDestroyOnLoad(this.gameObject);
            isExist = true;
            _instance = this;
        }
        else {
            Destroy(this.gameObject);
        }
    }
	/// <summary>
	/// Ad names the manager knows. Each name yields four event names by suffix: "skin", for
	/// example, gives "skin_ready_success", "skin_ready_fail", "skin_video_success" and
	/// "skin_video_fail". OpenAd records only names found in this list.
	/// </summary>
	public List<string> AdNames = new List<string>() { 
		"dj_mfzs",
		"gift_mfzs",
		"skin",
		"home_mfzs",
		"sign_mfzs",
		"rotary_mfzs",
        "activity_mfzs"
	};
    /// <summary>
    /// Init must run before any AndroidManager call can reach Java. Until it runs, those calls do
    /// nothing.
    /// </summary>
    private void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.Init();
        }
    }
    [HideInInspector]
    public bool isGiftAdReady 
    {
        get { return _isGiftAdReady; }
        set { _isGiftAdReady = value; }
    }
    [HideInInspector]
    public bool isDjAdReady
    {
        get { return _isDjAdReady; }
        set { _isDjAdReady = value; }
    }
    private bool _isGiftAdReady;
    private bool _isDjAdReady;
	/// <summary>
	/// AdLock waiting on a video. It is unlocked and cleared when a video succeeds, and only cleared
	/// when a video fails, so it must be set before that reply arrives.
	/// </summary>
	[HideInInspector]
    public AdLock Item;
    /// <summary>
    /// Registration is paired with removal in OnDisable. EventManager combines delegates, so
    /// registering twice without removing would run each handler twice per event.
    /// </summary>
    private void OnEnable()
    {
        initEvent();
    }
	private void OnDisable(){
		removeEvent();
	}
	public void initEvent(){
        // Every ad name maps onto the same four handlers, so a reply for any one ad changes state
        // that all ads share.
        for (int i = 0; i < AdNames.Count; i++) {
            EventManager.GetInstance.AddEventListener(AdNames[i]+ "_ready_success", home_mfzs_check_success);
            EventManager.GetInstance.AddEventListener(AdNames[i] + "_ready_fail", home_mfzs_check_fail);
            EventManager.GetInstance.AddEventListener(AdNames[i] + "_video_success", home_mfzs_watch_success);
            EventManager.GetInstance.AddEventListener(AdNames[i] + "_video_fail", home_mfzs_watch_fail);
        }
	}

    public void removeEvent()
    {
        for (int i = 0; i < AdNames.Count; i++)
        {
            EventManager.GetInstance.RemoveEventListener(AdNames[i] + "_ready_success", home_mfzs_check_success);
            EventManager.GetInstance.RemoveEventListener(AdNames[i] + "_ready_fail", home_mfzs_check_fail);
            EventManager.GetInstance.RemoveEventListener(AdNames[i] + "_video_success", home_mfzs_watch_success);
            EventManager.GetInstance.RemoveEventListener(AdNames[i] + "_video_fail", home_mfzs_watch_fail);
        }
    }
	/// <summary>
	/// A ready reply for any ad sets both flags, whatever name it came for.
	/// </summary>
	private void home_mfzs_check_success(System.Object data){
        Debug.Log("home_mfzs_check_success        " + data);
        isGiftAdReady = true;
        isDjAdReady = true;
    }
	/// <summary>
	/// A failed readiness check drops every pending GiftBagController ad event at once, not only
	/// the one tied to this ad.
	/// </summary>
	private void home_mfzs_check_fail(System.Object data){
        Debug.Log("home_mfzs_check_fail        " + data);
        Singleton<GiftBagController>.Instance.RemoveBoyCostumeAdEvent();
        Singleton<GiftBagController>.Instance.RemoveGameADEvent();
        Singleton<GiftBagController>.Instance.RemoveGrilCostumeAdEvent();
        Singleton<GiftBagController>.Instance.RemoveMakeupAdEvent();
        Singleton<GiftBagController>.Instance.RemoveWeddingAdEvent();
    }
    /// <summary>
    /// Posts all six reward event types, whichever ad finished.
    /// </summary>
    private void home_mfzs_watch_success(System.Object data)
    {
        Debug.Log("home_mfzs_watch_success");

        // 观看视频成功后，发送事件
        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.PlayGameAd, null);
        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.PlayGrilCostumeAd, null);
        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.PlayBoyCostumeAd, null);
        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.PlayMakeupAd, null);
        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.PlayWeddingAd, null);
        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.DrawCardPlayAd, null);

        // Clearing Item after it is unlocked stops a later success for another ad from unlocking
        // it again.
        if (Item) {
            Item.SetLockSturt(false);
            Item = null;
        }

        SoundManager.SetAudioSourcePlay(GameController.Instance.GetMusicSturt("MusicSturt") == 0);

        // CurrentAdname stays empty until OpenAd receives a listed name, and after that it holds
        // the last such name, so reporting is skipped only before any listed ad was opened.
        if (CurrentAdname == "")
        {
            return;
        }
        Singleton<YMStatistics>.Instance.OnVideoFinish(CurrentAdname);
        Singleton<YMStatistics>.Instance.OnVideoCompleted(CurrentAdname);
    }
	private void home_mfzs_watch_fail(System.Object data){
        Debug.Log("home_mfzs_watch_fail");
        Singleton<GiftBagController>.Instance.RemoveBoyCostumeAdEvent();
        Singleton<GiftBagController>.Instance.RemoveGameADEvent();
        Singleton<GiftBagController>.Instance.RemoveGrilCostumeAdEvent();
        Singleton<GiftBagController>.Instance.RemoveMakeupAdEvent();
        Singleton<GiftBagController>.Instance.RemoveWeddingAdEvent();
        Item = null;
        SoundManager.SetAudioSourcePlay(GameController.Instance.GetMusicSturt("MusicSturt") == 0);

        if (CurrentAdname == "")
        {
            return;
        }
        // A failed video is reported as finished but, unlike a success, not as completed.
        Singleton<YMStatistics>.Instance.OnVideoFinish(CurrentAdname);
    }

    /// <summary>
    /// param is the full event name, for example "dj_mfzs_ready_fail". A name with no registered
    /// listener reaches nobody. Readiness replies are dropped while isPlayAd is set, but
    /// VideoCallBack has no such check.
    /// </summary>
    public void AdCheckCallBack(string param)
	{
        if (isPlayAd)
        {
            return;
        }
        EventManager.GetInstance.DispatchEvent(param, null);
        Debug.Log("ADManager:AdCheckCallBack->" + param);
	}
	public void VideoCallBack(string param)
	{
        EventManager.GetInstance.DispatchEvent(param, null);
        Debug.Log("ADManager:VideoCallBack->" + param);
	}
    //打开广告
    bool isPlayAd;
    string CurrentAdname = "";
    /// <summary>
    /// Only a listed name mutes audio, records CurrentAdname, checks readiness again and logs a
    /// play. Any name is still passed to the native layer, and on platforms other than Android and
    /// iOS only the log line runs.
    /// </summary>
    public void OpenAd(string adName)
    {
		
        if(isPlayAd){
            return;
        }
        if (AdNames.IndexOf(adName) >= 0)
        {
            SoundManager.SetAudioSourcePlay(false);
            CurrentAdname = adName;
            IsAdReady(adName);
            Singleton<YMStatistics>.Instance.OnVideoPlay(CurrentAdname);
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.OpenAd(adName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.OpenAd(adName);
        }
        Debug.Log("ADManager:OpenAd->adName is " + adName);
    }
    //关闭广告
    public void CloseAd(string adName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.CloseAd(adName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.CloseAd(adName);
        }
        Debug.Log("ADManager:CloseAd->adName is " + adName);
    }
    //调用询问广告是否可以播放条件
    public void IsAllAdReady()
    {
        // Each name starts its own native readiness query, and the replies arrive later through
        // AdCheckCallBack.
        for (int i = 0; i < AdNames.Count; i++)
        {
            IsAdReady(AdNames[i]);
        }
    }
    public void IsAdReady(string adName)
    {
        if(isPlayAd){
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.IsAdReady(adName);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.IsAdReady(adName);
        }
        Debug.Log("ADManager:IsAdReady->adName is " + adName);
    }
    //震动手机
    public void ShockPhone()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.ShockPhone();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.ShockPhone();
        }
    }

    //统计打点
    public void TJCustomEvent(string eventId)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.TJCustomEvent(eventId);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.TJCustomEvent(eventId);
        }
    }

    /// <summary>
    /// iOS exposes the two-argument form under a separate native name.
    /// </summary>
    public void TJCustomEvent(string eventId, string label)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.TJCustomEvent(eventId, label);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSManager.TJCustomEvent2(eventId, label);
        }
    }
    //开始关卡，关卡级别统计上报
    public void StartLevel(string levelId)
    {
        //只有安卓的业务需求

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidManager.StartLevel(levelId);
        }
    }
    //结束当前关卡时调用，关卡级别统计上报
    public void FinishLevel(string level)
    {
        //只有安卓的业务需求
        if (Application.platform == RuntimePlatform.Android)
        {
            // The finish report always carries an empty label.
            AndroidManager.FinishLevel(level, "");
        }
    }

}
