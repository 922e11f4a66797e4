namespace GlobalValues
{
    public class QUEST_PARAMETER
    {
        //不严重的数据，目前视情况设置
        public static string NO_DATA_STR = "?????";
        public static int[] NOT_COUNT_COLOR = new int[] { 6 };
        public static int[] NOT_IGNORE_AVG_ID_ARR = new int[] { 9999 };
    }
}
