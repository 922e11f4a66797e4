namespace GlobalValues
{
    public class ROBOTACTION_PARAMETER
    {
        //消失时间
        public static float AUTO_CLOSE_TIME         = 10f;
        /// <summary>
        /// Dialogue ID where SYNENIX talk lines begin.
        /// </summary>
        public static int FIRST_AINOTALK_ID         = 1001;
        //AINOTALK 类型
        public enum AINOTALK_TYPE_ENUM
        {
            ActionTimeEnd = 1,//行动结束(结算事件)
            PlayerClick   = 2,//玩家行动
            DayResult     = 3,//结束一天
        }
        //SynenixTalkData.ModeType (预设1为一般,随时都可播放)
        public enum SYNENIX_STORY_MODE
        {
            SANDBOX     = 2,//通关后才播放
            AFTER_STORY = 3,//通关前才播放
        }
        //SynenixTalkData.TimeNow 里的特别值
        public enum ALL_TIME_STATE
        {
            NOT_USE = 0,//不指定时间,任意时间都可以(TimeNow预设"0")
        }
    }
}
