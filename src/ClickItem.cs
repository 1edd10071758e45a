/*
 * Spawns a pooled tap effect at the pointer's world position on every click. On start, a Lipstick
 * item that has a child AdLock gets SetLockSturt(false) after 0.5 seconds when GetGameAdBool
 * reports false for PlayMakeupAd.
 */
using UnityEngine;
using SOLMEREN.Lib;
/// <summary>
/// 给物品设置一个点击特效
/// </summary>
public class ClickItem : MonoBehaviour {

	void Start () {
        UIEventListener.Get(gameObject).onClick += (GameObject go) =>
        {
            DianJiController.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        };

        if (!GiftBagController.Instance.GetGameAdBool(eGameLogicEventType.PlayMakeupAd)&& GetComponent<Lipstick>()!=null&& GetComponentInChildren<AdLock>()!=null)
        {
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => {
                GetComponentInChildren<AdLock>().SetLockSturt(false);
            }), 0.5f);
        }
        
    }
	
    void Update () {
		
	}
}
