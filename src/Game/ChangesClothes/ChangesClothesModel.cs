/*
 * Holds the dress-up data: the item count per clothing category, one list of flags per category,
 * and the chosen item per category. The choice is saved in PlayerPrefs under the enum member's
 * name. StoreData writes a choice, GetData reads it back with -1 meaning none, and RemoveData
 * deletes every category key. The long and short skirts exclude each other, so choosing one sets
 * the other to -1.
 */
using System.Collections.Generic;

namespace Game.ChangesClothes
{
    public class ChangesClothesModel :Singleton<ChangesClothesModel>
    {
        
        /// <summary>
        /// Number of selectable items in each clothing category, keyed by ClothesType; there are 14
        /// categories.
        /// </summary>
        public Dictionary<ClothesType, int> ClothesItemNumDic = new Dictionary<ClothesType, int>()
        {
            { ClothesType.ChangQun, 10},
            {ClothesType.DuanQun,10 },
            { ClothesType.FaXingGirl,13 },
            { ClothesType.PengHua,8 },
            { ClothesType.ShouTao, 13 },
            { ClothesType.TouShi , 13},
            {ClothesType.XieZiGirl, 6 },
            { ClothesType.FaXingBody, 5 },
            {ClothesType.ChenYi,10 },
            {ClothesType.WaiYi,10 },
            { ClothesType.LingDai,13},
            {ClothesType.ErHuan,8 },
            {ClothesType.XiangLian,6 },
            {ClothesType.XieZiBody,6 }
        };

        /// <summary>
        /// One bool per item position in each category. What a true flag triggers is decided by the
        /// callers, and the list lengths are not derived from ClothesItemNumDic.
        /// </summary>
        public Dictionary<ClothesType, List<bool>> ItemPlayAdDic = new Dictionary<ClothesType, List<bool>>
        {
            
            {ClothesType.ChangQun,new List<bool> (){false,false,true,true, true, false, true,true,true, true, false, true, true} },
            {ClothesType.DuanQun,new List<bool> (){false,false,true,true, true, false, true,true,false, true} },
            {ClothesType.FaXingGirl,new List<bool> (){false, false,true,true,true,true,true} },
            {ClothesType.PengHua,new List<bool> (){false,true,true,true,false, true,false,false, true, true,  true,true, true} },
            {ClothesType.ShouTao,new List<bool> (){false,false,true,true,false, true,true,true, true, true,  true,false,true} },
            {ClothesType.TouShi,new List<bool> (){false,false,true,true,true, true,false, true,true, true,  true,false} },
            {ClothesType.XieZiGirl,new List<bool> (){false,false,true,true,true,false, false, true, true, true, true,true,true } },
            {ClothesType.FaXingBody,new List<bool> (){false, false,true,true,true,false } },
            {ClothesType.ChenYi,new List<bool> (){false,false,true,true,true,false, true,true, true,true} },
            {ClothesType.WaiYi,new List<bool> (){false,false,true,true,true,false, true,true, true,true} },
            {ClothesType.LingDai,new List<bool> (){false,false,true,true,true,true } },
            {ClothesType.ErHuan,new List<bool> (){false, false,true,true,false, true,true,true, true,true} },
            {ClothesType.XiangLian,new List<bool> (){false,true,true,true,false, true} },
            {ClothesType.XieZiBody,new List<bool> (){false,false,true,true,true,true} },
        };

        public const int GirlButtonNum = 9;
        public const int BodyButtonNum = 5;
        public bool IsGirl;

        public void StoreData(ClothesType type,int id)
        {
            // The key is the enum member's name, so ClothesType.ChangQun is saved under
            // "ChangQun". This matches the literal keys used below and in RemoveData.
            string itemType = System.Enum.GetName(typeof(ClothesType),(int)type);
            // If the same id is already saved, the method returns early, so picking the current
            // item again leaves the other skirt's key untouched.
            if (UnityEngine.PlayerPrefs.HasKey(itemType))
            {
                if (UnityEngine.PlayerPrefs.GetInt(itemType) == id)
                {
                    return;
                }
            }
            // Skirts are exclusive. Saving a long skirt sets the short-skirt key to -1, the same
            // value GetData uses for nothing chosen, and the reverse holds for a short skirt.
            if(type==ClothesType.ChangQun)
                UnityEngine.PlayerPrefs.SetInt("DuanQun", -1);
            if (type == ClothesType.DuanQun)
                UnityEngine.PlayerPrefs.SetInt("ChangQun", -1);

            UnityEngine.PlayerPrefs.SetInt(itemType, id);
        }

        /// <summary>
        /// Returns the saved id for the category, or -1 when no key exists. A skirt cleared by
        /// choosing the other skirt also reads back as -1.
        /// </summary>
        public int GetData(ClothesType type)
        {
            string itemType = System.Enum.GetName(typeof(ClothesType), (int)type);
            if (UnityEngine.PlayerPrefs.HasKey(itemType))
            {
                return UnityEngine.PlayerPrefs.GetInt(itemType);
            }
            return -1;
        }

        /// <summary>
        /// Deletes the key of each of the 14 categories in ClothesItemNumDic, so GetData returns -1
        /// for all of them afterwards. The literals must match the enum member names.
        /// </summary>
        public void RemoveData()
        {
            UnityEngine.PlayerPrefs.DeleteKey("FaXingGirl");
            UnityEngine.PlayerPrefs.DeleteKey("ChangQun");
            UnityEngine.PlayerPrefs.DeleteKey("DuanQun");
            UnityEngine.PlayerPrefs.DeleteKey("TouShi");
            UnityEngine.PlayerPrefs.DeleteKey("ShouTao");
            UnityEngine.PlayerPrefs.DeleteKey("XieZiGirl");
            UnityEngine.PlayerPrefs.DeleteKey("PengHua");

            UnityEngine.PlayerPrefs.DeleteKey("ErHuan");
            UnityEngine.PlayerPrefs.DeleteKey("XiangLian");
            UnityEngine.PlayerPrefs.DeleteKey("FaXingBody");
            UnityEngine.PlayerPrefs.DeleteKey("ChenYi");
            UnityEngine.PlayerPrefs.DeleteKey("WaiYi");
            UnityEngine.PlayerPrefs.DeleteKey("LingDai");
            UnityEngine.PlayerPrefs.DeleteKey("XieZiBody");
        }
    }
}
