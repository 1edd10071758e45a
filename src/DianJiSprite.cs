/*
 * Keeps a single claim marker. Show creates it from Resources the first time and re-enables it on
 * later calls; both paths move it under the given transform.
 */
using UnityEngine;

/// <summary>
///点击领取按钮
 /// </summary>
public class DianJiSprite : MonoBehaviour
{
    public static DianJiSprite Instance;
    void Start()
    {
    }
    public static void Show(Transform trans)
    {
        if (Instance==null)
        {
            GameObject go = Instantiate(Resources.Load("Common/DianJi")) as GameObject;
            Instance = go.GetComponent<DianJiSprite>();
            Instance.SetParent(go, trans);
        }
        else
        {
            Instance.gameObject.SetActive(true);
            Instance.SetParent(Instance.gameObject, trans);
        }
    }
    void SetParent(GameObject go,Transform trans)
    {
        go.transform.parent = trans;
        // Starts the marker at its TweenPosition from value, and that tween works in the new
        // parent's local space.
        go.transform.localPosition = go.GetComponent<TweenPosition>().from;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

}
