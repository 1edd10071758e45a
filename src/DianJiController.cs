/*
 * Pools the tap effect objects. GetDianJiGO reuses a parked effect or loads a new one, places it
 * at the given world position and starts its animation. Each effect hands itself back through
 * GoToPool when its animation completes.
 */
using System.Collections.Generic;
using SOLMEREN.Lib;
using UnityEngine;

/// <summary>
/// 点击效果特效控制器
/// </summary>
public class DianJiController : Singleton<DianJiController>
{
    /// <summary>
    /// 点击的时候获取一个点击特效
    /// </summary>
    /// <param name="pos">特效的坐标</param>
    public void GetDianJiGO(Vector3 pos)
    {
        // A tap that shows the effect is posted as a button click, which the novice guide listens for.
        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ClickButtonEvent, null);
        if (mDianJiPool.Count > 0)
        {
            // Takes the first parked effect; the objects stay active and are reused in the order
            // they came back.
            GameObject go = mDianJiPool[0];
            mDianJiPool.Remove(go);
            mDianJiActive.Add(go);
            go.transform.position = pos;
            go.GetComponent<DianJiGgameObject>().PlayAnimation();
            return;
        }
        else
        {
            
            GameObject Go=Object.Instantiate( Resources.Load("Common/DianJiGameObject")) as GameObject;
            mDianJiActive.Add(Go);
            // New effects go under the DianJiParent node, which must exist under UI Root.
            Go.transform.parent = GameObject.Find("UI Root/DianJiParent").transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localEulerAngles = Vector3.zero;
            Go.transform.position = pos;
            Go.GetComponent<DianJiGgameObject>().PlayAnimation();
            return;
        }
    }
    public void GoToPool(GameObject go)
    {
        // Parked effects are moved far off screen instead of being deactivated.
        go.transform.localPosition = new Vector3(10000, 0, 0);
        mDianJiActive.Remove(go);
        mDianJiPool.Add(go);
    }
    private List<GameObject> mDianJiPool = new List<GameObject>();
    private List<GameObject> mDianJiActive = new List<GameObject>();
}
