/*
 * Settings panel with music and sound toggles. Start reads each state from GameController, where 0
 * means on, and shows child 0 of a button while that state is on. Each click flips the flag,
 * updates the child and stores 0 for on or 1 for off.
 */
using UnityEngine;
using SOLMEREN.Lib;

public class SetPanel : MonoBehaviour {

    public GameObject MusicButton;
    public GameObject SoundButton;
    public GameObject CloseButton;

    private bool isMusic;
    private bool isSound;

    long id ;

    public static SetPanel Instance;



    void Start ()
    {
        Instance = this;
        isMusic = Singleton<GameController>.Instance.GetMusicSturt("MusicSturt") == 0;
        isSound = Singleton<GameController>.Instance.GetMusicSturt("SoundSturt") == 0;

        MusicButton.transform.GetChild(0).gameObject.SetActive(isMusic);
        SoundButton.transform.GetChild(0).gameObject.SetActive(isSound);

        UIEventListener.Get(MusicButton).onClick = OnClickMusicButton;
        UIEventListener.Get(SoundButton).onClick = OnClickSoundButton;
        UIEventListener.Get(CloseButton).onClick = OnClcikCloseButton;

        // Start ends by hiding the panel, so it first appears through Show.
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    void OnClickMusicButton(GameObject go)
    {
        isMusic = !isMusic;
        MusicButton.transform.GetChild(0).gameObject.SetActive(isMusic);
        Singleton<GameController>.Instance.SetMusicSturt("MusicSturt", isMusic ? 0 : 1);
    }

    void OnClickSoundButton(GameObject go)
    {
        isSound = !isSound;
        SoundButton.transform.GetChild(0).gameObject.SetActive(isSound);
        Singleton<GameController>.Instance.SetMusicSturt("SoundSturt", isSound ? 0 : 1);
    }

    void OnClcikCloseButton(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        GlobalTaskQueue.RemoveTask(id);
    }
}
