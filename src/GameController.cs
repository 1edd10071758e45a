/*
 * Holds shared game state and helpers: the current panel type read by the back-key handling, the
 * music setting kept in PlayerPrefs, a timed loading screen shown before views switch, and a
 * setter for an item's AdLock.
 */
using SOLMEREN.Lib;
using Game.Hairdressing;
using Game.ChangesClothes;
using Game.Wedding;
using UnityEngine;

public class GameController : Singleton<GameController>
{
    public PanelType mCurrentPanelType;

    /// <summary>
    /// 获取音乐状态
    /// </summary>
    /// <param name="key"></param>
    /// <returns>值为0，则打开音乐</returns>
    public int GetMusicSturt(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            // A missing key is saved as 0 and reported as 0, which is the music-on state.
            PlayerPrefs.SetInt(key, 0);
            return 0;
        }
        return PlayerPrefs.GetInt(key);
    }
    /// <summary>
    /// 设置音乐状态
    /// </summary>
    /// <param name="key"></param>
    /// <param name="i"></param>
    public void SetMusicSturt(string key, int i)
    {
        PlayerPrefs.SetInt(key, i);

        // Only the MusicSturt key changes playback; a value of 0 turns audio on.
        if (key == "MusicSturt")
        {
            SoundManager.SetAudioSourcePlay(i == 0);
        }
    }

    /// <summary>
    /// 显示loading
    /// </summary>
    /// <param name="callback"></param>
    public void ShowLoading(EventDelegate.Callback callback)
    {
        LoadingPanel.Instance.ShowLoading(2);
        // The callback runs 0.1 seconds after the 2 second loading screen appears, so the view
        // switch happens behind the cover.
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(()=> {
            callback();
        }),0.1f);
    }

    public void SetAdLockIyemSturt(GameObject go, bool isTrue, string _data)
    {
        // Passing true also finds an AdLock on an inactive child.
        var adLock = go.GetComponentInChildren<AdLock>(true);
        GameObjectData.Get(adLock.gameObject).SetValue(_data);
        adLock.SetLockSturt(isTrue);
    }
}
