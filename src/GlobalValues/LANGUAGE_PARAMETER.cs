/*
 * Holds the names of the language text tables as static strings, each string equal to its field
 * name, for looking the tables up.
 */
namespace GlobalValues
{
    //语言表(TextTable)名称, TextTableResLoadDic的key要ToLower
    public class LANGUAGE_PARAMETER
    {
        public static string ResultMessage    = "ResultMessage";//结果讯息
        public static string BackpackItemInfo = "BackpackItemInfo";//背包道具
        public static string ChipInfo         = "ChipInfo";//芯片
        public static string JobInfo          = "JobInfo";//工作
        public static string EquipmentInfo    = "EquipmentInfo";//装备
    }
}
