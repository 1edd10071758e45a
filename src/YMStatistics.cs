/*
 * Sends ad-video events (show, play, finish, completed) to ADManager's TJCustomEvent. The event
 * name goes first and the ad name, prefixed with AD_, second; for example, ad name reward gives
 * AD_reward.
 */
using UnityEngine;
using SOLMEREN.Lib;

public class YMStatistics : Singleton<YMStatistics>
{
    public void OnVideoShow(string adName)
    {
        ADManager.Instance.TJCustomEvent("onVideoShow", "AD_" + adName);
    }
    public void OnVideoPlay(string adName)
    {
        ADManager.Instance.TJCustomEvent("onVideoPlay", "AD_" + adName);
    }
    public void OnVideoFinish(string adName)
    {
        ADManager.Instance.TJCustomEvent("onVideoFinish", "AD_" + adName);
    }
    public void OnVideoCompleted(string adName)
    {
        ADManager.Instance.TJCustomEvent("onVideoCompleted", "AD_" + adName);
    }
}
