/*
 * Describes an explore node: its tip key, unlock conditions and node data units; only the unit
 * list starts non-null.
 */
using System.Collections.Generic;

namespace GlobalValues
{
    public class ExploreNodeData
    {
        public string TipKey = ""; // 暫時只有設定Link類Node時，為了去區分Link的類別所用
        public List<ExploreNodeUnlockConditionUnit> UnlockConditionList; // 解鎖條件，用來推測此Node可以被玩家看見
        public List<ExploreNodeDataUnit> ActNodeDataList = new();
    }
}
