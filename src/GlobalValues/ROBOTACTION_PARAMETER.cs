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
    }
}
