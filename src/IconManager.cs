/*
 * Shows and rotates six cross-promotion icon buttons, whose images and click targets come from the
 * Android activity's icon list. Start finds the buttons under the topIcons and bottomIcons roots,
 * wires their clicks and calls OpenIcons. OpenIcons reads the icon count, fills the buttons once,
 * and shows the top pair, the bottom four, both or neither. Each button remembers which list index
 * it shows. A click reports that index to Java and swaps in a random index from the pool of icons
 * not on screen, returning the clicked index to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class IconManager : MonoBehaviour {
    private static IconManager _instance;
    private static bool isExist;
    public static IconManager Instance{
        get{
            if(_instance == null){
                _instance = new IconManager();
            }
            return _instance;
        }   
    }
    /// <summary>
    /// The first instance survives scene loads, and later copies destroy themselves.
    /// </summary>
    void Awake()
    {
        if (!isExist)
        {
            DontDestroyOnLoad(this.gameObject);
            isExist = true;
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    // Use this for initialization
    void Start () {
        // Needs children named bottomIcons (holding Icon01 to Icon04) and topIcons (holding Icon05
        // and Icon06). Find returns null for a missing name, and the GetComponent call on it then
        // throws.
        m_bottomIconRoot = transform.Find("bottomIcons").GetComponent<RectTransform>();
        m_topIconRoot = transform.Find("topIcons").GetComponent<RectTransform>();
        m_iconBtn01 = m_bottomIconRoot.Find("Icon01").GetComponent<Button>();
        m_iconBtn02 = m_bottomIconRoot.Find("Icon02").GetComponent<Button>();
        m_iconBtn03 = m_bottomIconRoot.Find("Icon03").GetComponent<Button>();
        m_iconBtn04 = m_bottomIconRoot.Find("Icon04").GetComponent<Button>();
        m_iconBtn05 = m_topIconRoot.Find("Icon05").GetComponent<Button>();
        m_iconBtn06 = m_topIconRoot.Find("Icon06").GetComponent<Button>();
        m_iconBtn01.onClick.AddListener(OnBtnClicked01);
        m_iconBtn02.onClick.AddListener(OnBtnClicked02);
        m_iconBtn03.onClick.AddListener(OnBtnClicked03);
        m_iconBtn04.onClick.AddListener(OnBtnClicked04);
        m_iconBtn05.onClick.AddListener(OnBtnClicked05);
        m_iconBtn06.onClick.AddListener(OnBtnClicked06);
        // The pool must exist before OpenIcons, which may fill it on its first call.
        m_iconIndexUnused = new List<int>();
        Instance.OpenIcons();
    }
	private Button m_iconBtn01;
    private Button m_iconBtn02;
    private Button m_iconBtn03;
    private Button m_iconBtn04;
    private Button m_iconBtn05;
    private Button m_iconBtn06;
    private RectTransform m_topIconRoot;
    private RectTransform m_bottomIconRoot;
    // 6 code design
    private int designIconCount = 6;

    /// <summary>
    /// Indexes not currently shown on any button, used as the pool for rotation.
    /// </summary>
    private List<int> m_iconIndexUnused;
    private int iconCount;
    /// <summary>
    /// With iconCount 9, the pool starts as 0 to 8. Indexes 0 to 5 go to buttons 1 to 6 and leave
    /// the pool, leaving 6, 7 and 8. Only the buttons OpenIcons shows are filled: 2 or 3 icons
    /// fill the top pair (buttons 5 and 6) with 0 and 1, 4 or 5 icons the bottom four with 0 to 3.
    /// </summary>
    void initIconImage()
    {
        for (int i = 0; i < iconCount; i++)
        {
            m_iconIndexUnused.Add(i);
        }
        int first = iconCount < 4 ? 4 : 0;
        int last = iconCount < 6 && iconCount >= 4 ? 4 : designIconCount;
        for (int i = first; i < last; i++)
        {
            SetSprite(i + 1, i - first);
            m_iconIndexUnused.Remove(i - first);
        }
    }
    /// <summary>
    /// The defaults pair buttons 1 to 6 with indexes 0 to 5, and clicks keep using them if the
    /// images are never filled.
    /// </summary>
    private int m_clickID01 = 0;
    private int m_clickID02 = 1;
    private int m_clickID03 = 2;
    private int m_clickID04 = 3;
    private int m_clickID05 = 4;
    private int m_clickID06 = 5;
    private bool isInit = false;
    /// <summary>
    /// btnID 1 to 6 picks the button whose image is loaded from the icon URL and whose click target
    /// becomes index.
    /// </summary>
    void SetSprite(int btnID,int index){
        string iconUrl = AndroidManager.GetIconURL(index);
        Debug.Log("图片地址：" + iconUrl); 
        Image image = null;
        switch (btnID)
        {
            case 1:
                image = m_iconBtn01.GetComponent<Image>();
                m_clickID01 = index;
                break;
            case 2:
                image = m_iconBtn02.GetComponent<Image>();
                m_clickID02 = index;
                break;
            case 3:
                image = m_iconBtn03.GetComponent<Image>();
                m_clickID03 = index;
                break;
            case 4:
                image = m_iconBtn04.GetComponent<Image>();
                m_clickID04 = index;
                break;
            case 5:
                image = m_iconBtn05.GetComponent<Image>();
                m_clickID05 = index;
                break;
            case 6:
                image = m_iconBtn06.GetComponent<Image>();
                m_clickID06 = index;
                break;
        }
        SyncImage.Instance.SetAsyncImage(iconUrl, image);
    }
    void ShowIcon(bool isShowTop,bool isShowBottom){
        m_topIconRoot.gameObject.SetActive (isShowTop);
        m_bottomIconRoot.gameObject.SetActive(isShowBottom);
    }
    public void OpenIcons()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The count is read again on every call, but the buttons are filled only the first
            // time the count is at least 2.
            iconCount = AndroidManager.GetIconCount();
            if (!isInit && iconCount >= 2)
            {
                initIconImage();
                isInit = true;
            }
            Debug.Log("打开Icons");
            // Example: 3 icons show only the top pair, 5 show only the bottom four, 6 or more show
            // both, and fewer than 2 show none.
            if (iconCount < 2)
            {
                ShowIcon(false, false);
            }
            else if (2 <= iconCount && iconCount < 4)
            {
                ShowIcon(true, false);
            }
            else if (4 <= iconCount && iconCount < 6)
            {
                ShowIcon(false, true);
            }
            else if (iconCount >= 6)
            {
                ShowIcon(true, true);
            }
        }
        else
        {
            // Icons are never shown on platforms other than Android.
            ShowIcon(false, false);
        }
    }
    public void CloseIcons()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("关闭Icons");
            ShowIcon(false, false);
        }
    }
    void OnBtnClicked01()
    {
        AndroidManager.OnIconClicked(m_clickID01);
        updateIconFromList(1, m_clickID01);
    }
    void OnBtnClicked02()
    {
        AndroidManager.OnIconClicked(m_clickID02);
        updateIconFromList(2, m_clickID02);
    }
    void OnBtnClicked03()
    {
        AndroidManager.OnIconClicked(m_clickID03);
        updateIconFromList(3, m_clickID03);
    }
    void OnBtnClicked04()
    {
        AndroidManager.OnIconClicked(m_clickID04);
        updateIconFromList(4, m_clickID04);
    }
    void OnBtnClicked05()
    {
        AndroidManager.OnIconClicked(m_clickID05);
        updateIconFromList(5, m_clickID05);
    }
    void OnBtnClicked06()
    {
        AndroidManager.OnIconClicked(m_clickID06);
        updateIconFromList(6, m_clickID06);
    }
    /// <summary>
    /// Example: the pool is 6, 7, 8 and button 2 shows index 1. If Random.Range picks position 1,
    /// index 7 leaves the pool and 1 joins it (6, 8, 1), and button 2 now shows 7. With an empty
    /// pool the button keeps its icon.
    /// </summary>
    void updateIconFromList(int btnIndex, int clickID)
    {
        if (m_iconIndexUnused.Count > 0)
        {
            int position = UnityEngine.Random.Range(0, m_iconIndexUnused.Count);
            int iconIndex = m_iconIndexUnused[position];
            m_iconIndexUnused.Remove(iconIndex);
            m_iconIndexUnused.Add(clickID);
            SetSprite(btnIndex, iconIndex);
        }
        else
        {
            Debug.Log("未使用的Icon元素为空");
        }
    }
}
