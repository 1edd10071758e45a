/*
 * Drives the pet's Spine skeleton and its bubbles. DressUp stores an outfit name, and SetAnimation
 * appends it to every animation name it plays, so each base animation must exist in the skeleton
 * with that suffix. DrawFeed checks whether food landed on the mouth and plays a timed reaction.
 * The bubble methods show, hide and query the BubbleStatus children that Start gathers from
 * mBubbleParent.
 */
using SOLMEREN.Lib;
using Game.Hairdressing;
using System.Collections.Generic;
using UnityEngine;

public class MaoController : MonoBehaviour
{

    enum SpaineAimName
    {
        daijihuxidoueryaowei,
        daijihuxizhayandoueryaowei,
        daijizhayan,
        huanxing,
        qingjie,
        ruihui,
        shuijiao,
        weishi
    }


    public Spine.Unity.SkeletonAnimation mao;

    public Transform mZui;

    public GameObject fxAiXin;

    //气泡相关
    public GameObject mBubbleParent;
    private List<GameObject> mBubbleList = new List<GameObject>();
    /// <summary>
    /// The world distance within which a bubble counts as touched by the given position.
    /// </summary>
    private float minDistance = 0.1f;
    public bool isBubbleShow;

    /// <summary>
    /// Empty until the first DressUp; while it is empty, animations play without a suffix.
    /// </summary>
    private string mZhuangShiName;
    // Use this for initialization

    void Start()
    {
        var items = mao.skeleton.data.Animations.Items;
        for (int i = 0; i < items.Length; i++)
        {
        }

        //init bubble
        for (int i = 0; i < mBubbleParent.transform.childCount; i++)
        {
            mBubbleList.Add(mBubbleParent.transform.GetChild(i).transform.gameObject);
        }

    }

    public void DressUp(string _name)
    {

        mZhuangShiName = _name;

        string current= mao.state.GetCurrent(0).Animation.name;
        // Keeps the text before the first '_' of the playing animation, so "qingjie_X" becomes
        // "qingjie", and a name without '_' is kept whole. Enum.Parse throws if the result is not
        // a SpaineAimName member.
        current = current.Split('_').Length > 1 ? current.Split('_')[0] : current;
        // Replays the same base animation, looping, with the new suffix.
        SetAnimation((SpaineAimName)System.Enum.Parse(typeof(SpaineAimName), current), true);
    }

    /// <summary>
    /// Only bubbles within minDistance of pos change. Showing one requires its type to equal the
    /// StatusType default, and hiding one requires its type to be Show.
    /// </summary>
    public void SetBubbleStatus(bool isTrue, Vector3 pos)
    {
        if (isTrue)
        {
            isBubbleShow = true;
            for (int i = 0; i < mBubbleList.Count; i++)
            {
                var item = mBubbleList[i].GetComponent<BubbleStatus>();
                if (item.type == default(Game.Hairdressing.StatusType) && item.type != Game.Hairdressing.StatusType.Hide)
                {
                    if (Vector3.Distance(pos, item.transform.position) <= minDistance)
                    {
                        item.Show();
                    }
                }
            }
        }
        else
        {           
            for (int i = 0; i < mBubbleList.Count; i++)
            {
                var item = mBubbleList[i].GetComponent<BubbleStatus>();
                if (item.type == Game.Hairdressing.StatusType.Show && Vector3.Distance(pos, item.transform.position) <= minDistance)
                {
                    item.Hide();
                }
            }
        }
    }

    public void HideAllBubble()
    {
        for (int i = 0; i < mBubbleList.Count; i++)
        {
            var item = mBubbleList[i].GetComponent<BubbleStatus>();
            if (item.type == Game.Hairdressing.StatusType.Show)
            {
                item.Hide();
            }
        }
    }
    /// <summary>
    /// Returns true as soon as any bubble is in the Show state.
    /// </summary>
    public bool GetBubbleStatus()
    {
        bool isTrue = false;
        for (int i = 0; i < mBubbleList.Count; i++)
        {
            var item = mBubbleList[i].GetComponent<BubbleStatus>();
            if (item.type == StatusType.Show)
            {
                return isTrue=true;
            }
        }
        return isTrue;
    }

    public bool DrawFeed(GameObject go)
    {
        // This 0.1 threshold decides whether FeedItem's drop counts as a feed.
        if (Vector3.Distance(go.transform.position, mZui.transform.position) < 0.1f)
        {
           
            fxAiXin.SetActive(true);
            SetAnimation(SpaineAimName.weishi, true);
            // After 2.5 seconds the heart effect is hidden and the pet returns to looping
            // daijihuxidoueryaowei, whatever played before.
            GlobalTaskQueue.AddTask(() => { fxAiXin.SetActive(false); SetAnimation(SpaineAimName.daijihuxidoueryaowei, true); }, 2.5f, "");
            return true;
        }
        else
        {
            return false;
        }
    }

    private void SetAnimation(SpaineAimName type, bool isTrue)
    {
        // For example, weishi with the outfit "hat" plays "weishi_hat".
        string name = System.Enum.GetName(typeof(SpaineAimName), type);

        if (!string.IsNullOrEmpty(mZhuangShiName))
        {
            name = name + "_" + mZhuangShiName;
        }
        // Resets the pose and clears all tracks before setting track 0, so no earlier animation
        // blends in or leaves bones posed.
        mao.skeleton.SetToSetupPose();
        mao.state.ClearTracks();
        mao.state.SetAnimation(0, name, isTrue);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
