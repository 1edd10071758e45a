/*
 * Controls the loading cover, a TweenPosition object kept across scene loads. ShowLoading snaps
 * the cover into view and can schedule hiding it; CloseLoading cancels that schedule and slides
 * the cover out.
 */
using SOLMEREN.Lib;
using UnityEngine;

/// <summary>
/// 加载界面的控制类
/// </summary>
public class LoadingPanel : MonoBehaviour
{
    public static LoadingPanel Instance;
    public TweenPosition mTP;
    private long id;
    void Start()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// 显示加载界面
    /// </summary>
    /// <param name="time">如果time>0系统automatically将加载界面消除</param>

    public void ShowLoading(float time = 0)
    {
        mTP.transform.localPosition = mTP.to;
        mTP.gameObject.SetActive(true);

        if (time > 0)
        {
            // After time seconds the cover snaps back to from, is hidden and posts LoadingClose;
            // the stored task id lets CloseLoading cancel this.
            id=GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                mTP.transform.localPosition = mTP.from;
                mTP.gameObject.SetActive(false);
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.LoadingClose, null);
            }), time);
        }
    }
    /// <summary>
    /// 关闭加载界面
    /// </summary>
    public void CloseLoading()
    {
        GlobalTaskQueue.RemoveTask(id);
        mTP.PlayReverse();
    }
}
