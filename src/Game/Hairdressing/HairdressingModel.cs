/*
 * Holds fixed makeup item data built in the constructor: ItemNumDic gives how many items each tool
 * type offers, and ItemPlayAdDic gives one flag per item saying whether it needs an ad. lipstick
 * and FaceMask have ad flags but no count, so indexing ItemNumDic with them throws
 * KeyNotFoundException; callers must check with ContainsKey or TryGetValue.
 */
using System.Collections.Generic;

namespace Game.Hairdressing
{
	/// <summary>
	/// 修改 20190807
	/// 1.美妆的工具/物品的数量下降至 ItemNumDic 的数量
	/// 2.美妆的工具/物品的查看广告情况的数据字典ItemPlayAdDic
	/// </summary>
	public class HairdressingModel : Singleton<HairdressingModel> {

        public HairdressingModel()
        {
            // Counts per type, e.g. MeiTong offers 8 items and brow offers 4.
            ItemNumDic = new Dictionary<ToolType_M, int>() {
                { ToolType_M.MeiTong,8 },{ ToolType_M.YanYing,6 },{ToolType_M.brow,4 },
                { ToolType_M.eyelash,5 },{ ToolType_M.eye_shadow,8 },{ ToolType_M.blusher,7 }
            };
            // Each list is read by item position, e.g. the third brow flag, at index 2, is true.
            ItemPlayAdDic = new Dictionary<ToolType_M, List<bool>>{
                { ToolType_M.brow,new List<bool>(){ false,false,true,true,true,true,false,false } },
                { ToolType_M.blusher , new List<bool>(){ false,true,true,false} },
                { ToolType_M.eye_shadow ,new List<bool>(){ false,false,true,true,true,true } },
                { ToolType_M.eyelash ,new List<bool>(){ false,false,true,true,true,false,true,true} },
                { ToolType_M.MeiTong ,new List<bool>(){ false,false,true,true,true,true,false} },
                { ToolType_M.YanYing ,new List<bool>(){ false,false,true,true,true} },
                { ToolType_M.lipstick ,new List<bool>(){ false,false,true,true} },
                { ToolType_M.FaceMask ,new List<bool>(){ true ,false,true,true } },
            };
        }
        /// <summary>
        /// 美妆的工具/物品的数量字典：修改2019080719:57   
        /// </summary>
        public Dictionary<ToolType_M, int> ItemNumDic;

        /// <summary>
        /// 美妆的工具/物品的是否需要播放广告的字典
        /// </summary>
        public Dictionary<ToolType_M, List<bool>> ItemPlayAdDic;
    }
}
