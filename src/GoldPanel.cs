/*
 * Shows the player's gold. Start fills the label with GameMainModel's PlayerGold, and SetGoldNum
 * animates the label by a change amount with a TweenText counted from mCurrentNum.
 */
using SOLMEREN.Lib;
using UnityEngine;

public class GoldPanel : MonoBehaviour
{
    private TweenText mGoldNum;
    private GameObject mAddButton;
    public static GoldPanel Instance;
    private long mCurrentNum = 0;
    void Start()
    {
        Instance = this;
        mAddButton = transform.Find("AddButton").gameObject;
        mGoldNum = Global.FindChild<TweenText>(transform, "GoldLabel");
        UIEventListener.Get(mAddButton).onClick = OnClickAddButton;
        mCurrentNum = Singleton<GameMainModel>.Instance.PlayerGold;
        mGoldNum.GetComponent<UILabel>().text = Singleton<GameMainModel>.Instance.PlayerGold + "";
    }

    private void OnClickAddButton(GameObject btn)
    {

    }
    /// <summary>
    /// 动态改变钻石数
    /// </summary>
    /// <param name="num">变化的数字</param>
    public void SetGoldNum(long num)
    {
        mGoldNum.from = mCurrentNum;
        // Example: with mCurrentNum at 100 and num 50, the label counts from 100 to 150 and
        // mCurrentNum becomes 150.
        mGoldNum.to = mCurrentNum + num;
        mGoldNum.ResetToBeginning();
        mGoldNum.enabled = true;
        mGoldNum.PlayForward();

        mCurrentNum += num;
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
