namespace GlobalValues
{
    public class QUEST_PARAMETER
    {
        //不严重的数据，目前视情况设置
        public static string NO_DATA_STR = "?????";
        public static int[] NOT_COUNT_COLOR = new int[] { 6 };
        public static int[] NOT_IGNORE_AVG_ID_ARR = new int[] { 9999 };

        //任务语言表名称(TextTableResLoadDic的key要ToLower)
        public static string CLASS_NAME = "QuestInfo";
        //任务语言表的栏位后缀, 栏位为 任务ID + 后缀 (与GameInit的检查一致)
        public static string QUEST_TITLE = "_title";//标题
        public static string EVENT_DATA  = "_content";//内容

        //任务背景图的前缀, 图名为 前缀 + Color (与GameInit的检查一致 quest_bg_<Color>)
        public static string QUEST_COLOR_RESOURCES_NAME = "quest_bg_";

        //没解锁时显示的数量
        public static string NO_DATA_SYSTEM_DASH = "-";

        //新任务的标示文字
        public static string MESS_NEW = "New";

        //未解锁栏位的背景(值为QuestData.Color)
        public enum BG_ENUM
        {
            ADVENTURE = 1,//历险
            SIDE      = 2,//支线
            SPECIAL   = 3,//特殊
        }

        //任务颜色(QuestData.Color)
        public enum QUEST_COLOR
        {
            COLOR5 = 6,//第五章, 同NOT_COUNT_COLOR,不计数
        }

        //特别的任务ID
        public enum QUEST_ID
        {
            ID126 = 126,//第五章显示用的任务(用它的颜色)
        }

        //HasQuestNewTipList的值
        public enum QUEST_NEW_ENUM
        {
            NOT_NEW = 0,//已看过
            IS_NEW  = 1,//新任务(GlobalFuncs.NewQuest写入1)
        }

        //任务用的颜色码
        public class HTML_COLOR
        {
            public static string QUEST_NEW = "#FF0000";//新任务
        }
    }
}
