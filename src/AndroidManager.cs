/*
 * Calls methods on the Android activity through Unity's Java interop. Init looks up the current
 * activity from UnityPlayer and caches it in a static field that every other method reads. Each
 * method then invokes an activity method by its Java name, passing its arguments through. Before
 * Init, or when not on Android, the cached activity is null: void calls then do nothing, and
 * queries return defaults (0 for counts and flags, false for yes/no checks, and placeholder text
 * for icon URLs).
 */
using UnityEngine;

public class AndroidManager : MonoBehaviour
{
    //定义实体类
    static AndroidJavaClass m_unityPlayer;
    /// <summary>
    /// Shared by all methods and set only by Init.
    /// </summary>
    static AndroidJavaObject m_curActivity;
    //初始化
    public static void Init()
    {
        // Each string given to Call below must match a method name and parameter list on this
        // activity.
        m_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The activity is read once, so every later call goes to this cached object.
        m_curActivity = m_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }
	//广告询问条件
	public static void IsAdReady(string nameAd){
        if (m_curActivity != null)
        {
            m_curActivity.Call("isAdReady", nameAd);
        }
    }
    //播放广告
    public static void OpenAd(string nameAd)
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("openAd", nameAd);
        }
    }
    //关闭广告
    public static void CloseAd(string nameAd)
    {
        if (m_curActivity != null)
        {
			m_curActivity.Call("closeAd",nameAd);
        }
    }
    //使用礼包码，从游戏开始传入礼包码字符串给MainActivity
    public static void UseCDKey(string dhm)
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("useCDKey", dhm);
        }
    }
    //查询礼包使用情况，游戏从MainActivity得到查询结果：success为1（使用过），为0（未使用过）
    public static int GetGiftCtrlFlagUse(int giftId)
    {
        // Without an activity this returns 0, which callers cannot tell apart from an unused gift.
        int success = 0;
        if (m_curActivity != null)
        {
            success = m_curActivity.Call<int>("getGiftCtrlFlagUse", giftId);
        }
        return success;
    }

	public static void OpenExitGame(){
		if(m_curActivity != null){
            m_curActivity.Call("openExitGame");
		}
	}
    // 只有部分地区的SDK支持此业务，根据SDK返回的布尔值区分
    public static bool IsSupportExit()
    {
        // The && short-circuits, so when there is no activity no Java call is made and the answer
        // is false.
        return m_curActivity != null && m_curActivity.Call<bool>("isSupportExit");
    }

    //进入抖音活动页面
    public static void OpenActivityPage()
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("openActivity");
        }
    }
    //进入抖音公告页面
    public static void OpenActivityNotice()
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("openActivityNotice");
        }
    }
    //进入抖音排行榜页面
    public static void OpenRank()
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("openRank");
        }
    }
    //进入抖音用户协议及隐私政策页面
    public static void OpenUserAgreement()
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("openUserAgreement");
        }
    }
    //进行支付
    public static void OrderPay(int payId){
        if (m_curActivity != null)
        {
            m_curActivity.Call("orderPay",payId);
        }
    }
    /// <summary>
    /// The three overloads reach Java's orderPay by argument list: (int), (int, String) and (int,
    /// int, String).
    /// </summary>
    public static void OrderPay(int payId,string userData)
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("orderPay", payId,userData);
        }
    }
    public static void OrderPay(int payId, int price, string userData)
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("orderPay", payId, price, userData);
        }
    }
    //用于判断是否有更多游戏按钮
    public static bool IsMoreGameBtn()
    {
        return m_curActivity != null && m_curActivity.Call<bool>("isMoreGameBtn");
    }
    //打开更多游戏页面
    public static void OpenMoreGame()
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("openMoreGame");
        }
    }
    //统计打点
    public static void TJCustomEvent(string eventId){
        if (m_curActivity != null)
        {
            m_curActivity.Call("TJCustomEvent", eventId);
        }
    }

    public static void TJCustomEvent(string eventId, string label)
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("TJCustomEvent", eventId, label);
        }
    }
    //开始关卡，关卡级别统计上报
    public static void StartLevel(string levelId)
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("startLevel", levelId);
        }
    }
    //结束当前关卡时调用，关卡级别统计上报
    public static void FinishLevel(string level,string label)
    {
        if (m_curActivity != null)
        {
            // Sends the level and label through the activity's TJCustomEvent method, so the level
            // name becomes the event id.
            m_curActivity.Call("TJCustomEvent", level, label);
        }
    }
    //震动手机
    public static void ShockPhone()
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("ShockPhone");
        }
    }
    //交叉
    //排版1：icon2列3排，（上2下4）nware:4    java: 6
    //排版2：icon2列1排（上2下无）nware:2        //  java :2
    //排版3：icon2列2排（上无下4）nware:4   //    java: 4
    //排版4：icon2列3排,(上2下无)  nware 无     java:6
    public static void OnIconClicked(int id)
    {
        if (m_curActivity != null)
        {
            // id is an index into the Java icon list, the same index IconManager passes to
            // GetIconURL.
            m_curActivity.Call("OnIconClicked", id);
        }
    }
    public static string GetIconURL(int id)
    {
        // Returned unchanged when there is no activity, so callers get this text in place of a
        // URL.
        string iconURL = "the iconURL is null...";
        if (m_curActivity != null)
        {
            iconURL = m_curActivity.Call<string>("GetIconURL", id);
        }
        return iconURL;
    }
    public static int GetIconCount()
    {
        // Stays 0 without an activity, and IconManager then hides all icons.
        int iconCount = 0;
        if (m_curActivity != null)
        {
            iconCount = m_curActivity.Call<int>("GetIconCount");
        }
        return iconCount;
    }
    //退出
    public static void ApplicationExit()
    {
        if (m_curActivity != null)
        {
            m_curActivity.Call("ApplicationExit");
        }
    }
}
