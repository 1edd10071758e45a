/*
 * Spins a marker around a ring of reward slots after an ad and stops it on the slot
 * DrawCardController picks. Clicking draw subscribes to DrawCardPlayAd, locks the button and opens
 * the ad. CallBack unsubscribes, gets the target, builds the whole path as timed steps in
 * StartMove and sets m_isStart. Update plays the steps; after the last one it unlocks the button
 * and advances tutorial step 26.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrawCardPanel : MonoBehaviour {

    public static DrawCardPanel Instance;

    public GameObject mCloseButton;
    public GameObject mDrawCardButton;

    public List<GameObject> rewardList;

    public GameObject signNode;


    /*
     * config prop
     */
    public float startSpeed = 0.08f;//start velocity

    /// <summary>
    /// With startLoopTime 3 and loopTimes 2, circles 1 and 2 wait startDur per step. From circle 3
    /// each step waits durationVal longer than the last, and the marker stops on the target in
    /// circle 5.
    /// </summary>
    public float durationVal = 0.005f;//Speed change cycle
    public int loopTimes = 2;//loop time

	public int startLoopTime = 3;

    public float startDur = 0.01f;

    /// <summary>
    /// Steps built by StartMove. Update plays m_pieceList[m_playIdx] once m_time, the seconds since
    /// the last move, reaches that step's wait.
    /// </summary>
    private List<StepData> m_pieceList = new List<StepData>();

    private int targetIndex;

    private float m_time;

    private bool m_isStart;

    private int m_playIdx;


    void Start () {
        Instance = this;
        UIEventListener.Get(mDrawCardButton).onClick = OnClickDrawCardButton;
        UIEventListener.Get(mCloseButton).onClick = OnClickCloseButton;
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        YMStatistics.Instance.OnVideoShow("rotary_mfzs");
    }

    public void Show()
    {
        if (!ADManager.Instance.isDjAdReady)
        {
            return;
        }
        this.gameObject.SetActive(true);
        // Order 200 keeps this panel under the tutorial overlay, which draws at 210.
        this.GetComponent<UIPanel>().sortingOrder = 200;

        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 0;
        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(26);
    }

    void OnDestroy()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.DrawCardPlayAd, CallBack);
    }

    void OnClickDrawCardButton(GameObject btn)
    {
        // Removed again in CallBack, so one ad result starts one spin.
        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.DrawCardPlayAd, CallBack);
        mDrawCardButton.GetComponent<BoxCollider>().enabled = false;

        if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.NoviceGuideList[26].activeSelf)
        {
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.NoviceGuideList[26].transform.GetChild(0).gameObject.SetActive(false);
        }
        
        ADManager.Instance.OpenAd("rotary_mfzs");

        ADManager.Instance.TJCustomEvent("mhhl_AD_rotary");
    }

    void CallBack(object _data)
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.DrawCardPlayAd, CallBack);
        // Must be a slot below rewardList.Count, since StartMove stops only on a slot it visits.
        targetIndex = DrawCardController.Instance.GetFlagIndex();
        // Runs before m_isStart is set, because StartMove returns at once while a spin is flagged.
        StartMove();
        m_isStart = true;
    }

    void StartMove()
    {
        if (m_isStart) return;

        float duration = 0;

        int m_t = 0;
        setPostion(m_t);

        int m_curIndex = m_t;
        int loopCount = 0;
        int circleCount = 0;
        int startCount = 0;
        bool isAddFourLoopTime = false;

        // m_t and m_curIndex advance together, wrapping to 0 after the last slot, and each visited
        // slot becomes a step.
        while(true)
        {
            m_curIndex = getRightIndex(m_curIndex);
            StepData lStep = new StepData();
            lStep.index = m_curIndex;
            m_curIndex++;
            //is a circle
            if (m_t == 0)
            {
                // loopCount counts only circles begun after the slow-down started.
                if (isAddFourLoopTime) loopCount++;

                circleCount++;
                startCount++;
            }
            //set wait time
            isAddFourLoopTime = (startCount >= startLoopTime);
            if (isAddFourLoopTime)
            {
                // Waits grow linearly: with durationVal 0.005 the first slow step waits 0.005 s
                // and the tenth waits 0.05 s.
                duration += durationVal;
                lStep.waitTime = duration;
            }
            else
            {
                lStep.waitTime = startDur;
            }

            // Earlier passes over the target keep going; the target step itself is added before
            // stopping.
            if (m_t == targetIndex && loopCount == loopTimes && isAddFourLoopTime)
            {
                m_pieceList.Add(lStep);
                break;
            }
            else
            {
                m_pieceList.Add(lStep);

                //goto next index
                m_t++;
                m_t = getRightIndex(m_t);
            }
        }

        Debug.Log("loop finish,times = " + circleCount);
    }

    void Update()
    {
        if (m_isStart)
        {
            m_time += Time.deltaTime;

            if (m_pieceList.Count > 0)//size > 0
            {
                if (m_playIdx >= m_pieceList.Count)
                {
                    Debug.Log("Play done!");
                    m_isStart = false;

                    mDrawCardButton.GetComponent<BoxCollider>().enabled = true;

                    // If tutorial step 26 is showing, show its child 1, then set Index 2 so the
                    // next press shows child 2 or closes it.
                    if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(26))
                    {
                        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 1;
                        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
                        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 2;
                        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.mGoToNextButton.SetActive(true);
                    }
                    return;
                }
                var data = m_pieceList[m_playIdx];
                // m_time resets on each move, so at most one step plays per frame.
                if (m_time >= data.waitTime)
                {
                    m_time = 0;
                    m_playIdx++;

                    setPostion(data.index);
                }
            }
        }
    }

    /// <summary>
    /// Wraps only an index at or past the count back to 0, which is enough because callers step by
    /// one.
    /// </summary>
    int getRightIndex(int idx)
    {
        if (idx >= rewardList.Count)
            idx = 0;
        return idx;
    }


    void setPostion(int index)
    {
        
        signNode.transform.position = rewardList[index].gameObject.transform.position;
    }

    void OnClickCloseButton(GameObject btn)
    {
        this.gameObject.SetActive(false);
        // With the listener removed, an ad finishing after close starts no spin.
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.DrawCardPlayAd, CallBack);
        // A spin still running goes on when the panel reopens and gives the button back at its end.
        mDrawCardButton.GetComponent<BoxCollider>().enabled = !m_isStart;

        if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(26))
        {
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.NoviceGuideList[26].SetActive(false);
        }
        
        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(27);
    }

    /// <summary>
    /// One marker move: the target slot and the seconds to wait before moving there.
    /// </summary>
    class StepData
    {
        public int index;
        public float waitTime;

    }
}
