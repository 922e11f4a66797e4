using System.Collections.Generic;
using UnityEngine;

namespace GlobalValues
{
    public class ExploreNodeDataUnit
    {
        public EXPLORE_PARAMETER.NODE_MARK NodeMark;
        public EXPLORE_PARAMETER.NODE_DISPLAY_ENUM NodeDisplay;
        public EXPLORE_PARAMETER.NODE_TYPE_ENUM NodeType;
        /// <summary>
        /// ResultList and ChosenConditionList start null but ResultMessageList starts empty, so
        /// readers have to handle both cases.
        /// </summary>
        public List<ExploreNodeResultDataUnit> ResultList; // 結算後的結果 (也有分 Suc / Fail)
        public List<ExploreNodeResultMSGUnit> ResultMessageList = new(); // 結算後的訊息 (判斷 Chosen, End 等的結果)
        public Sprite UniqueSprite; // 顯示所給定的的Node圖片
        public List<ExploreNodeChosenConditionUnit> ChosenConditionList; // 使用結算後的結果之前，需要先判斷的條件，而不是 Unlock
    }
}
