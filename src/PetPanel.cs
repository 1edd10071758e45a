/*
 * The pet scene panel, whose tab buttons swap the visible item grid and time each tab through
 * ADManager level tracking. Show collects the tabs from mItemTypeButton's children, opens the
 * first tab and starts guide 17. A tab click advances the guide step that matches its index, shows
 * the grid named after that PetItemType and restarts the timing. Leaving by the home or go-to
 * button destroys the panel behind a loading screen and clears PetController's reference.
 */
using SOLMEREN.Lib;
using System.Collections.Generic;
using UnityEngine;

public class PetPanel : MonoBehaviour
{
    public GameObject mHomeButton;
    public GameObject mGotoButton;
    List<GameObject> mTypeButtonList = new List<GameObject>();
    public Transform mItemTypeButton;
    public Transform mGridParent;
    public MaoController mMaoController;
    /// <summary>
    /// The tab level currently started in ADManager, where empty means none. Each place that starts
    /// or leaves a tab finishes this level first.
    /// </summary>
    string oldName = "";

    void Start()
    {
        UIEventListener.Get(mHomeButton).onClick = OnClickClose;
        UIEventListener.Get(mGotoButton).onClick = OnClcikGoToButton;
    }

    private void OnDestroy()
    {
        // Finishes the "enter_mao" level started in SetData, along with any tab level still open.
        ADManager.Instance.FinishLevel("enter_mao");

        if (oldName != "")
        {
            ADManager.Instance.FinishLevel(oldName);
            oldName = "";
        }
    }

    private void SetData()
    {
        ADManager.Instance.StartLevel("enter_mao");

        mTypeButtonList.Clear();
        for (int i = 0; i < mItemTypeButton.childCount; i++)
        {
            mTypeButtonList.Add(mItemTypeButton.GetChild(i).gameObject);
            // Stores each button's child index, which OnClickItemButton reads back as a
            // PetItemType value.
            GameObjectData.Get(mTypeButtonList[i]).SetValue(i);
            UIEventListener.Get(mTypeButtonList[i]).onClick = OnClickItemButton;
        }
        if (mTypeButtonList.Count <= 0)
            return;

        // Opens the first tab so that a grid and a timing level are active from the start.
        OnClickItemButton(mTypeButtonList[0]);        
        // The Feed grid's reposition is deferred by 0.1 seconds rather than done in this frame.
        GlobalTaskQueue.AddTask(() => { mGridParent.Find("Feed").gameObject.GetComponent<UIGrid>().repositionNow = true; }, 0.1f, "");
        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 0;
        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(17);
    }

    internal void Show()
    {
        SetData();
    }

    private void OnClickItemButton(GameObject go)
    {
        int index = (int)GameObjectData.Get(go).Data;

        // Indexes 0 to 3 advance the guide only while guides 17 to 20 respectively are running.
        if (index == 0 && SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(17))
        {
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 1;
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
        }
        if (index == 1 && SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(18))
        {
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 1;
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
        }
        if (index == 2 && SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(19))
        {
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 1;
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
        }
        if (index == 3 && SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(20))
        {
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 1;
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
        }

        // A grid child must be named exactly like this enum member; otherwise Find returns null.
        string gridName = System.Enum.GetName(typeof(PetItemType), index);

        for (int i = 0; i < mGridParent.childCount; i++)
        {
            // Hides every grid except a child named "GameObject", which is left untouched.
            if (mGridParent.transform.GetChild(i).name != "GameObject")
                mGridParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        mGridParent.Find(gridName).gameObject.SetActive(true);

        // Shown bubbles stay only on tab 1; any other tab hides them.
        if (index != 1)
        {
            mMaoController.HideAllBubble();
        }
        HairdressingRecordTime((PetItemType)index);
    }

    /// <summary>
    /// For example, switching from Feed to Clean finishes "enter_mao_1" and then starts
    /// "enter_mao_2".
    /// </summary>
    private void HairdressingRecordTime(PetItemType type)
    {
        if (oldName != "")
        {
            ADManager.Instance.FinishLevel(oldName);
            oldName = "";
        }
        string _name = "";

        switch (type)
        {
            case PetItemType.Feed:
                _name = "enter_mao_1";
                break;
            case PetItemType.Clean:
                _name = "enter_mao_2";
                break;
            case PetItemType.DressUp:
                _name = "enter_mao_3";
                break;
            case PetItemType.Play:
                _name = "enter_mao_4";
                break;
        }

        ADManager.Instance.StartLevel(_name);
        oldName = _name;
    }

    private void OnClcikGoToButton(GameObject btn)
    {
        // Finishes the tab level before leaving; "enter_mao" itself is finished in OnDestroy.
        if (oldName != "")
        {
            ADManager.Instance.FinishLevel(oldName);
            oldName = "";
        }

        Singleton<GameController>.Instance.ShowLoading(() =>
        {
            // Destroying the panel and clearing the controller's field together make the next
            // ShowPanel build a new panel.
            GameObject.Destroy(gameObject);
            Singleton<PetController>.Instance.mPetPanel = null;
            // If a clothes panel exists, the wedding is entered through it; otherwise
            // WeddingController opens the wedding panel directly.
            if (Singleton<Game.ChangesClothes.ChangesClothesController>.Instance.mChangesClothesPanel)
            {
                Singleton<Game.ChangesClothes.ChangesClothesController>.Instance.mChangesClothesPanel.GoToWedding();
            }
            else
            {
                Singleton<Game.Wedding.WeddingController>.Instance.ShowPanel(null, null);

            }
        });
    }

    //关闭面板
    public void OnClickClose(GameObject btu)
    {
        Singleton<DianJiController>.Instance.GetDianJiGO(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        // Leaving is handed to QuitController.Eixt with Exit as its callback.
        QuitController.Eixt(() =>
        {
            Exit();

        });

    }

    public void Exit()
    {
        // Unlike the go-to path, this does not finish the tab level itself; OnDestroy does that.
        // MainPanel.PanelClose then shows the home screen again.
        Singleton<GameController>.Instance.ShowLoading(() => { GameObject.Destroy(gameObject); Singleton<PetController>.Instance.mPetPanel = null; MainPanel.Instance.PanelClose(); } );

    }
}
