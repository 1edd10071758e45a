/*
 * Plays one tap effect. PlayAnimation restarts the Spine animation "01" once from the setup pose,
 * and on completion EndPlayCallBack returns the object to DianJiController's pool and
 * unsubscribes.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
/// <summary>
/// 点击效果 控制动画播放
/// </summary>
public class DianJiGgameObject : MonoBehaviour
{
    public SkeletonAnimation mSpine;
    private bool isPlay;

    void Start()
    {
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    public void PlayAnimation()
    {
        // A call made while the effect is still playing is ignored, so the animation is not
        // restarted partway through.
        if (isPlay)
        {
            return;
        }

        mSpine.skeleton.SetToSetupPose();
        mSpine.state.ClearTracks();
        mSpine.state.SetAnimation(0,"01",false);

        if (mSpine.state.GetIsCompleteNull())
        {
            mSpine.state.Complete += EndPlayCallBack;
        }
        isPlay = true;
    }
    /// <summary>
    /// 播放完移除对象
    /// </summary>
    /// <param name="TE"></param>
    private void EndPlayCallBack(TrackEntry TE)
    {
        mSpine.state.Complete -= EndPlayCallBack;
        DianJiController.Instance.GoToPool(gameObject);
        isPlay = false;
    }
}
