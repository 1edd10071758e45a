/*
 * Confirmation dialog opened by Show with a message and a yes action; while isShow is set, further
 * Show calls are ignored. No and Close hide it at once. Yes locks all three buttons, runs the
 * action and hides the dialog after a delay of 1f on GlobalTaskQueue, unless a new Show came in
 * between.
 */
using UnityEngine;
using SOLMEREN.Lib;

public class ToolTipBox : MonoBehaviour {

    public GameObject YesButton;
    public GameObject NoButton;
    public GameObject CloseButton;

    public UILabel tips;

    public static ToolTipBox Instance;

    bool isShow;
    long id;

    void Start()
    {
        Instance = this;
        UIEventListener.Get(NoButton).onClick = OnClcikCloseButton;
        UIEventListener.Get(CloseButton).onClick = OnClcikCloseButton;
        this.gameObject.SetActive(false);
    }

    public void Show(string tip, EventDelegate.Callback yes)
    {
        if(isShow == true)
        {
            return;
        }

        isShow = true;
        this.GetComponent<UIPanel>().sortingOrder = 200;
        tips.text = tip;

        // Reassigned on each Show, so Yes runs only the latest action.
        UIEventListener.Get(YesButton).onClick = (go)=>{
            isShow = false;
            // Locking all three buttons blocks further clicks until the delayed task unlocks them.
            NoButton.GetComponent<BoxCollider>().enabled = false;
            YesButton.GetComponent<BoxCollider>().enabled = false;
            CloseButton.GetComponent<BoxCollider>().enabled = false;

            id = GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                NoButton.GetComponent<BoxCollider>().enabled = true;
                YesButton.GetComponent<BoxCollider>().enabled = true;
                CloseButton.GetComponent<BoxCollider>().enabled = true;
                if (!isShow)
                {
                    this.gameObject.SetActive(false);
                }
            }), 1f);
            // Called before the delayed hide, so yes may open another dialog at once since isShow
            // is already false; the delayed hide then leaves that dialog open.
            yes();
        };
        this.gameObject.SetActive(true);
    }

    void OnClcikCloseButton(GameObject go)
    {
        isShow = false;
        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        isShow = false;
        GlobalTaskQueue.RemoveTask(id);
    }
}
