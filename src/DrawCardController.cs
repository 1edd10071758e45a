/*
 * Runs a daily award draw and tells whether an item is owned through an award won today. A draw
 * picks a group from a 100-slot weighted pool. DrawCardEnd lets each group be granted once per
 * day, and the draw returns XieXieCanYu otherwise. A grant is stored in PlayerPrefs under the
 * group's name as today's short date string. GetPossess and GetBool count a group's items as owned
 * only while that date equals today's.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrawCardController : Singleton<DrawCardController> {

    DrawCardAwardType[] ProbabilityPool;

    /// <summary>
    /// Items each award group unlocks. Every group GetPossess checks needs an entry here, and item
    /// names must match exactly.
    /// </summary>
    public Dictionary<DrawCardAwardType, List<string>> unLockItemDic = new Dictionary<DrawCardAwardType, List<string>>()
    {
            {DrawCardAwardType.ChangQun_1, new List<string>{"ChangQun_9" } },
            {DrawCardAwardType.DuanQun_2, new List<string>{"DuanQun_5" } },
            {DrawCardAwardType.MeiZhuang_1, new List<string>{"MeiTong_3","YanYing_4","eye_shadow_5","blusher_5" } },
            {DrawCardAwardType.MeiZhuang_2, new List<string>{"MeiTong_7","YanYing_5","eye_shadow_4","blusher_6" } },
            {DrawCardAwardType.NvZhuang_0, new List<string>{"FaXingGirl_5","ChangQun_1","ErHuan_8","XiangLian_4" } },
            {DrawCardAwardType.NvZhuang_1, new List<string>{"FaXingGirl_8","DuanQun_4","XieZiGirl_4","ErHuan_5" } },
            {DrawCardAwardType.NvZhuang_2, new List<string>{"FaXingGirl_3","ChangQun_4","TouShi_4","ShouTao_3" } },
            {DrawCardAwardType.NanZhuang, new List<string>{"FaXingBody_4","WaiYi_5","ChenYi_2","LingDai_11" } }
        };

    public bool GetPossess(string str)
    {
        bool isPossess = false;
        // The current panel picks which groups are searched; any other panel returns false.
        switch (Singleton<GameController>.Instance.mCurrentPanelType)
        {
            case PanelType.BeautyMakeup:

                // Each line ORs in one group, so any listed group won today is enough.
                isPossess = GetBool(DrawCardAwardType.MeiZhuang_1,str) ? true : isPossess;
                isPossess = GetBool(DrawCardAwardType.MeiZhuang_2, str) ? true : isPossess;
                break;

            case PanelType.ChangesClothes_Gril:
                isPossess = GetBool(DrawCardAwardType.NvZhuang_1, str) ? true : isPossess;
                isPossess = GetBool(DrawCardAwardType.NvZhuang_2, str) ? true : isPossess;
                isPossess = GetBool(DrawCardAwardType.NvZhuang_0, str) ? true : isPossess;
                isPossess = GetBool(DrawCardAwardType.ChangQun_1, str) ? true : isPossess;
                isPossess = GetBool(DrawCardAwardType.DuanQun_2, str) ? true : isPossess;
                break;

            case PanelType.ChangesClothes_Boy:
                isPossess = GetBool(DrawCardAwardType.NanZhuang, str) ? true : isPossess;
                break;

            default:
                break;
        }

        return isPossess;
    }

    /// <summary>
    /// True only if the group was granted today and its list holds str; a missing key or an older
    /// date gives false.
    /// </summary>
    private bool GetBool(DrawCardAwardType type, string str)
    {
        string key = Enum.GetName(typeof(DrawCardAwardType), type);
        if (PlayerPrefs.HasKey(key))
        {
            if (PlayerPrefs.GetString(key) == DateTime.Now.ToShortDateString().ToString())
            {
                for (int i = 0;i< unLockItemDic[type].Count;i++)
                {
                    if(unLockItemDic[type][i] == str)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 设置概率池
    /// </summary>
    private void SetProbabilityPool()
    {
        // Expects ProbabilityPool to hold 100 entries already, so that a uniform pick weights each
        // group by the size of its bucket.
        for (int i = 0; i < 100; i++)
        {
            ProbabilityPool[i] = GetType(i);
        }
    }

    /// <summary>
    /// Buckets: 0-14 ChangQun_1, 15-34 DuanQun_2, 35-49 MeiZhuang_1, 50-69 MeiZhuang_2, 70-74
    /// NvZhuang_0, 75-79 NvZhuang_1, 80-89 NvZhuang_2 and 90-99 NanZhuang. That is 15, 20, 15, 20,
    /// 5, 5, 10 and 10 percent.
    /// </summary>
    private DrawCardAwardType GetType(int index)
    {
        if (index >= 0 && index < 15)
        {
            return DrawCardAwardType.ChangQun_1;
        }
        else if (index >= 15 && index < 35)
        {
            return DrawCardAwardType.DuanQun_2;
        }
        else if (index >= 35 && index < 50)
        {
            return DrawCardAwardType.MeiZhuang_1;
        }
        else if (index >= 50 && index < 70)
        {
            return DrawCardAwardType.MeiZhuang_2;
        }
        else if (index >= 70 && index < 75)
        {
            return DrawCardAwardType.NvZhuang_0;
        }
        else if (index >= 75 && index < 80)
        {
            return DrawCardAwardType.NvZhuang_1;
        }
        else if (index >= 80 && index < 90)
        {
            return DrawCardAwardType.NvZhuang_2;
        }
        else if (index >= 90)
        {
            return DrawCardAwardType.NanZhuang;
        }
        // Reached only for negative indexes.
        return DrawCardAwardType.NanZhuang;
    }

    /// <summary>
    /// 获得抽卡座位索引
    /// </summary>
    /// <returns></returns>
    public int GetFlagIndex()
    {
        // 获得新娘装赠送好评后的两个套装
        if (!PlayerPrefs.HasKey("BiZhong"))
        {
            // The BiZhong counter fixes the first two draws ever: NvZhuang_0, then MeiZhuang_1.
            // Each is stamped with today's date without the daily check, and later draws go to the
            // weighted pool.
            PlayerPrefs.SetInt("BiZhong", 1);
            PlayerPrefs.SetString(DrawCardAwardType.NvZhuang_0.ToString(), DateTime.Now.ToShortDateString().ToString());
            return (int)DrawCardAwardType.NvZhuang_0;
        }
        else if (PlayerPrefs.GetInt("BiZhong") == 1)
        {
            PlayerPrefs.SetInt("BiZhong", 2);
            PlayerPrefs.SetString(DrawCardAwardType.MeiZhuang_1.ToString(), DateTime.Now.ToShortDateString().ToString());
            return (int)DrawCardAwardType.MeiZhuang_1;
        }
        else
        {
            // DrawCardPanel uses the returned numeric value as its target slot.
            return (int)GetAwardType();
        }
    }

    public DrawCardAwardType GetAwardType()
    {
        if (ProbabilityPool == null)
        {
            ProbabilityPool = new DrawCardAwardType[100];
            SetProbabilityPool();
        }
        System.Random ran = new System.Random();
        // Next(0, 100) yields 0 to 99, one percent per slot; 42, for example, gives MeiZhuang_1.
        var type = ProbabilityPool[ran.Next(0, 100)];
        if (!DrawCardEnd(type))
        {
            return DrawCardAwardType.XieXieCanYu;
        }
        else
        {
            return type;
        }
    }

    /// <summary>
    /// Returns false if the group already holds today's date. Otherwise it stamps today and returns
    /// true, so the check itself claims the grant.
    /// </summary>
    private bool DrawCardEnd(DrawCardAwardType type)
    {
        string key = Enum.GetName(typeof(DrawCardAwardType), type);
        if (PlayerPrefs.HasKey(key))
        {
            if (PlayerPrefs.GetString(key) == DateTime.Now.ToShortDateString().ToString())
            {
                return false;
            }
        }
        PlayerPrefs.SetString(key, DateTime.Now.ToShortDateString().ToString());
        return true;
    }
}
