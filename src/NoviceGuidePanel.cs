/*
 * Runs a numbered tutorial overlay in which step n is the object NoviceGuideList[n] and
 * CurrentLevel is the step on screen. ShowNoviceGuide opens a step only if its number is absent
 * from the colon-separated PlayerPrefs string NoviceGuidePanel. SetLevelShow activates the step
 * and sets how it advances. OnClickGoToNextButton moves on from CurrentLevel and records the step
 * left. Steps move on by the next button, by a ClickButtonEvent message, by repeating
 * GlobalTaskQueue timers, or when other panels set Index and call OnClickGoToNextButton.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Lib;


public class NoviceGuidePanel : SingletonMonoBehaviour<NoviceGuidePanel> {

    public UILabel mLabel;
    public GameObject mGoToNextButton;
    /// <summary>
    /// Indexed by step number, so it needs an entry for every step number used.
    /// </summary>
    public List<GameObject> NoviceGuideList = new List<GameObject>();
    List<string> mNoviceGuideStr = new List<string>()
    {
        "嗨！你终于来了，\n能见到你真是太好了~\n我一直都期待着你能参加我的婚礼，因为你是我最好的朋友。",
        "很快就要举行\n婚礼了，我好紧张!\n不过幸好有你在，你总是能帮助我解决烦恼。",
        "你说得对，\n我应该先从美容护肤开始准备！",
        "皮肤真的变得\n又干净又细嫩！要是再画一个美美的妆容就更完美了！",
        "那么多华丽服装，我们该穿什么款式的才好呢？你来帮我和他挑选礼服吧，我相信你的眼光~",
        "我想去看看我\n养的猫。大家都在忙着准备婚礼，小家伙没人照顾，估计饿坏了！",
        "幸福的时刻\n终于来临了！谢谢你，让我成为了这个冬日里最美丽的新娘！"
    };
    private int CurrentLevel;

    /// <summary>
    /// Child to show for multi-child steps such as 26. Other code sets it before calling
    /// OnClickGoToNextButton.
    /// </summary>
    public int Index = 0;

    public long id;

    void Start()
    {
        UIEventListener.Get(mGoToNextButton).onClick = OnClickGoToNextButton;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示 Level 步引导
    /// </summary>
    public void ShowNoviceGuide(int level)
    {
        //  如果没点击过，显示，否则不显示
        if (!PlayerPrefs.HasKey("NoviceGuidePanel") || GetClcikSturt(level))
        {
            this.gameObject.SetActive(true);
            // Order 210 draws the overlay above panels at 200, such as the draw and confirm
            // panels.
            this.GetComponent<UIPanel>().sortingOrder = 210;
            SetLevelShow(level);
            // CurrentLevel moves only when a step is actually shown; a recorded step leaves it
            // unchanged.
            CurrentLevel = level;
        }
    }

    public void HideAll()
    {
        for (int i = 0; i < NoviceGuideList.Count; i++)
        {
            NoviceGuideList[i].SetActive(false);
        }
    }

    private void SetLevelShow(int index)
    {
        int i;
        for (i = 0; i < NoviceGuideList.Count; i++)
        {
            NoviceGuideList[i].SetActive(false);
        }
        NoviceGuideList[index].SetActive(true);
        // The next button shows by default; the cases below hide it for steps that advance another
        // way.
        mGoToNextButton.SetActive(true);

        switch (index)
        {
            case 1:
                break;

            case 3:
            case 4:
                mGoToNextButton.SetActive(false);
                TweenPosition[] tween1 = NoviceGuideList[index].transform.GetChild(0).GetComponents<TweenPosition>();
                PlayTween(tween1);
                // Replays the tween after a delay of 6 on GlobalTaskQueue by calling SetLevelShow
                // again, for as long as the step stays visible.
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => {
                    if (NoviceGuideList[index].activeSelf)
                    {
                        SetLevelShow(index);
                    }
                }), 6);
                break;

            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 19:
            case 18:
            case 20:
            case 21:
            case 22:
                mGoToNextButton.SetActive(false);
                break;
            case 23:
                break;
            case 24:
                break;
            case 25:
                mGoToNextButton.SetActive(false);
                break;
            case 26:
                mGoToNextButton.SetActive(false);
                break;
            case 2:
            case 27:
                // Steps 2 and 27 wait for the next ClickButtonEvent, which CallBack_27 handles
                // once.
                SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ClickButtonEvent, CallBack_27);
                mGoToNextButton.SetActive(false);
                break;
            case 28:
                mGoToNextButton.SetActive(false);
                TweenPosition[] tween2 = NoviceGuideList[index].transform.GetChild(0).GetComponents<TweenPosition>();
                PlayTween(tween2);
                // Same repeat as steps 3 and 4, with a delay of 4.
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => {
                    if (NoviceGuideList[index].activeSelf)
                    {
                        SetLevelShow(index);
                    }
                }), 4);
                break;
            case 29:
                mGoToNextButton.SetActive(false);
                break;
            default:
                break;
        }
    }

    private void CallBack_27(object o)
    {
        // Unsubscribes first so one click advances at most once, and only while the current step
        // is still visible.
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ClickButtonEvent, CallBack_27);
        if (NoviceGuideList[CurrentLevel].activeSelf)
        {
            OnClickGoToNextButton(null);
        }
    }

    /// <summary>
    /// Expects at least two tweens. The first plays from its start; then the second plays, and its
    /// object is hidden after a delay of 2 on GlobalTaskQueue.
    /// </summary>
    public void PlayTween(TweenPosition[] tweens)
    {
        tweens[0].gameObject.SetActive(true);
        tweens[0].ResetToBeginning();
        tweens[0].PlayForward();
        // Clearing earlier finish handlers and mTemp keeps repeated calls from stacking handlers.
        if (tweens[0].onFinished != null)
        {
            tweens[0].onFinished.Clear();
        }
        if(tweens[0].mTemp !=null)
        {
            tweens[0].mTemp.Clear();
        }
        tweens[0].AddOnFinished(delegate () 
        {
            tweens[0].enabled = false;
            tweens[1].PlayForward();

            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => {
                tweens[1].gameObject.SetActive(false);
                tweens[1].enabled = false;
            }), 2);
        });
    }

    public void OnClickGoToNextButton(GameObject go)
    {
        // Saved before the switch because some cases change CurrentLevel. Pressing on step 0, for
        // example, records 0 and shows step 1.
        int passed = CurrentLevel;
        switch (CurrentLevel)
        {
            case 0:
                SetLevelShow(1);
                CurrentLevel = 1;
                break;
            case 1:
                SetLevelShow(2);
                CurrentLevel = 2;
                // Leaving step 1 also starts the main panel's button tween.
                MainPanel.Instance.PlayButtonTween(true);
                break;
            case 2: // 开始游戏引导
            case 3:
            case 4:
            case 5:
            case 11:
            case 13:
            case 14:
            case 15:
            case 16:
            case 21:
            case 25:
            case 27:
            case 28:
            case 29:
                // These steps end the guide: every step is hidden and the panel is deactivated.
                for (int i = 0; i < NoviceGuideList.Count; i++)
                {
                    NoviceGuideList[i].SetActive(false);
                }
                PlayAim();
                break;
            
            // 美妆
            case 6:
            case 7:
                // Steps 6 and 7 stay open, with only their DianJi child hidden.
                NoviceGuideList[CurrentLevel].transform.Find("DianJi").gameObject.SetActive(false);
                break;
            case 9:
            case 10:
            case 12:
            case 17:
            case 19:
            case 20:
            case 22:
            case 26:
                // Shows only child Index; once Index is past the last child, the step and the
                // panel close. Index is not changed here.
                for (int i = 0; i < NoviceGuideList[CurrentLevel].transform.childCount; i++)
                {
                    NoviceGuideList[CurrentLevel].transform.GetChild(i).gameObject.SetActive(false);
                }
                if (Index < NoviceGuideList[CurrentLevel].transform.childCount)
                {
                    NoviceGuideList[CurrentLevel].transform.GetChild(Index).gameObject.SetActive(true);
                }
                else
                {
                    NoviceGuideList[CurrentLevel].SetActive(false);
                    this.gameObject.SetActive(false);
                }
                break;
            case 18:
                // Swaps child 0 for child 1 and plays its tween. While step 18 stays visible, the
                // delayed call reenters this case, repeating it every 4.
                NoviceGuideList[18].transform.GetChild(0).gameObject.SetActive(false);
                NoviceGuideList[18].transform.GetChild(1).gameObject.SetActive(true);
                TweenPosition[] tween = NoviceGuideList[18].transform.GetChild(1).GetComponents<TweenPosition>();
                PlayTween(tween);

                id = GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => {
                    if (NoviceGuideList[18].activeSelf)
                    {
                        OnClickGoToNextButton(null);
                    }
                }), 4);
                break;
            // 婚礼
            case 23:
                // Step 23 shows its second child and waits without a next button.
                NoviceGuideList[23].transform.GetChild(0).gameObject.SetActive(false);
                NoviceGuideList[23].transform.GetChild(1).gameObject.SetActive(true);
                mGoToNextButton.SetActive(false);
                break;
            case 24:
                // Hides all steps and hands over to step 25, which opens only if not yet recorded.
                NoviceGuideList[24].SetActive(false);
                for (int i = 0; i < NoviceGuideList.Count; i++)
                {
                    NoviceGuideList[i].SetActive(false);
                }
                ShowNoviceGuide(25);
                break;
            default:
                break;
        }
        // Record the step just passed as seen: the first write creates the list, later writes append
        // ":step" only when the step is not already present, so steps are never stored twice.
        if (!PlayerPrefs.HasKey("NoviceGuidePanel"))
        {
            PlayerPrefs.SetString("NoviceGuidePanel", passed.ToString());
        }
        else if (GetClcikSturt(passed))
        {
            string clcik = PlayerPrefs.GetString("NoviceGuidePanel");
            clcik += (":" + passed.ToString());
            PlayerPrefs.SetString("NoviceGuidePanel", clcik);
        }
    }

    public bool GetClcikSturt(int leve)
    {
        // True when the step is not recorded, including when nothing is stored yet.
        if (!PlayerPrefs.HasKey("NoviceGuidePanel"))
        {
            return true;
        }
        else
        {
            // Whole entries are compared, so with "11" stored, step 1 still counts as unseen.
            string[] clicks = PlayerPrefs.GetString("NoviceGuidePanel").Split(':');
            for (int i = 0; i < clicks.Length; i++)
            {
                if (clicks[i] == leve.ToString())
                {
                    return false;
                }
            }
            return true;
        }
    }

    public bool GetLevelSturt(int index)
    {
        // True while the step's object is active.
        return NoviceGuideList[index].activeSelf;
    }

    void PlayAim()
    {
        this.gameObject.SetActive(false);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Drops a subscription left by steps 2 or 27 if the panel goes away before a click.
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ClickButtonEvent, CallBack_27);
    }
}
