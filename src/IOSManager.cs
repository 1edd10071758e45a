/*
 * Declares the native iOS functions the game calls for ads, vibration, analytics, payments, gift
 * codes and activity pages. "__Internal" binds each declaration to a function linked into the app
 * binary itself, so these calls resolve only in an iOS build. ADManager calls the ones it uses
 * only when running on iPhone. The numbered suffixes give each argument list its own native name.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class IOSManager : MonoBehaviour
{
	[DllImport("__Internal")]
    public static extern void OpenAd(string adName);

    [DllImport("__Internal")]
    public static extern void CloseAd(string adName);

    //调用询问广告是否可以播放条件
    [DllImport("__Internal")]
    public static extern void IsAdReady(string adName);

    //震动手机
    [DllImport("__Internal")]
    public static extern void ShockPhone();

    //统计打点
    [DllImport("__Internal")]
    public static extern void TJCustomEvent(string eventId);

    [DllImport("__Internal")]
    public static extern void TJCustomEvent2(string eventId, string label);

    //进行支付
    [DllImport("__Internal")]
    public static extern void OrderPay(int payId);

    [DllImport("__Internal")]
    public static extern void OrderPay2(int payId, string userData);

    [DllImport("__Internal")]
    public static extern void OrderPay3(int payId, int price, string userData);

    [DllImport("__Internal")]
    public static extern void UseCDKey(string dhm);

    [DllImport("__Internal")]
    public static extern int GetGiftCtrlFlagUse(int giftId);

    [DllImport("__Internal")]
    public static extern void OpenActivityPage();

    [DllImport("__Internal")]
    public static extern void OpenActivityNotice();

    [DllImport("__Internal")]
    public static extern void OpenRank();

    [DllImport("__Internal")]
    public static extern void OpenUserAgreement();
   
}
