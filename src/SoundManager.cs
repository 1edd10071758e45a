/*
 * Plays sound effects by copying the clip of a named child AudioSource under the one persistent
 * instance. Each Play call creates a new GameObject with its own AudioSource and adds it to a
 * static list. Unless it loops, that object is removed and destroyed after the delay and the clip
 * length. A SoundSturt value of 0 means sound on; any other value plays new sounds at volume 0. A
 * MusicSturt value other than 0 stops the tracked sources through SetAudioSourcePlay(false).
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Lib;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    static List<AudioSource> SoundAudioSourceList = new List<AudioSource>();
    public AudioSource BGM;
    // Use this for initialization
    void Start()
    {
        instance = this;
        // instance is assigned first because SetAudioSourcePlay reads instance.BGM. Play and
        // SetAudioSourcePlay both need Start to have run, since they dereference instance.
        SetAudioSourcePlay(GameController.Instance.GetMusicSturt("MusicSturt") == 0);
        DontDestroyOnLoad(this.gameObject);
    }
    public static void SetAudioSourcePlay(bool isSoundOpen)
    {
        if (null != instance.BGM)
        {
            instance.BGM.enabled = isSoundOpen;
        }
        for (int i = 0; i < SoundAudioSourceList.Count; i++)
        {
            // Turning sound on does not restart stopped sources; it only re-enables BGM.
            if (!isSoundOpen && SoundAudioSourceList[i])
            {
                SoundAudioSourceList[i].Stop();
            }
        }
    }
    public static AudioSource Play(string sName, float delay = 0, float volScaling = 0.5f, bool isloop = false)
    {
        if (instance.transform.Find(sName) == null)
        {
            return null;
        }
        AudioSource Sound = instance.transform.Find(sName).GetComponent<AudioSource>();
        if (GameController.Instance.GetMusicSturt("SoundSturt") != 0)
        {
            // Muted sounds are still created and played at volume 0, so the caller gets the same
            // kind of source and the same cleanup.
            volScaling = 0;
        }
        GameObject go = new GameObject();
        AudioSource Sound01 = go.AddComponent<AudioSource>();
        Sound01.clip = Sound.clip;
        if (Sound01.clip == null)
        {
            Destroy(go);
            return null;
        }
        Sound01.playOnAwake = false;
        Sound01.loop = isloop;
        Sound01.volume = volScaling;
        Sound01.PlayDelayed(delay);
        Sound01.gameObject.name = Sound.name;
        SoundAudioSourceList.Add(Sound01);
        if (!isloop)
        {
            // Cleanup runs delay plus clip.length seconds after this call. Looping sources are
            // never removed here and stay in the list.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                if (Sound01)
                {
                    SoundAudioSourceList.Remove(Sound01);
                    if (Sound01.gameObject)
                    {
                        GameObject.Destroy(Sound01.gameObject);
                    }
                }
            }), delay + Sound01.clip.length, "");
        }


        return Sound01;
    }
}
