/*
 * Tuning numbers for the part-time job check: the probability terms and cap for a good result, the
 * bug change on failure, money and reputation ratios, rank multipliers, two-stage multipliers with
 * their display colors, and name lists that link attributes and reputations to player-data keys.
 * Any code can read or change these values.
 */
using UnityEngine;


namespace GlobalValues
{
    public class JOB_PARAMETER
    {
        //打工保证
        //属性值的20%+骰子数字最大有一个概率
        /*打工的概率*/
        public  static  float RATE_JOB_CHECK_GOOD_BASE       =  0.5F;//概率计算用基础值
        /// <summary>
        /// The 0.95 cap minus the 0.5 base leaves 0.45 of headroom, which at 0.0025 per point is
        /// 180 attribute points.
        /// </summary>
        public  static  float RATE_JOB_CHECK_GOOD_PASS_ATTR  =  0.0025F;//概率计算用属性的增加系数
        /// <summary>
        /// -0.00F equals 0, so any buff term scaled by it adds nothing.
        /// </summary>
        public  static  float RATE_JOB_CHECK_GOOD_BUFF       = -0.00F;//概率计算用BUFF的增加系数
        public  static  float RATE_JOB_CHECK_GOOD_ALL_SKILL  =  0.45F;//在ALL_GOOD的概率计算的时候有辅助技能时确定的数值
        public static  float RATE_JOB_CHECK_GOOD_MAX         =  0.95F;//大成功率的最大值

        //失败，大失败时增減Bug数
        public static int JOB_FAIL_ADD_BUG = -1;//失败时的bug数变更

        /*打工的概率*/

        //打工金備點儿及30脆弱pointgetValue = ((EachRank(0,1,2)) * 排名 + skillCount(行動の概念數)) / skillTypeNumber(全概念數目)
        public static float RATE_ALL_FAIL_ONCE_GET_MONEY   = (float)500.0 / 1000.0F;//打工失败的场合，金备点儿基础值比
        /// <summary>
        /// (float)500.0 / 1000.0F evaluates to 0.5, so both failure ratios are the same.
        /// </summary>
        public static float RATE_ALL_FAIL_ONCE_GET_POINT   = (float)500.0 / 1000.0F; //打工失败的场合，威信增加量基础值比 //基础值比乘以(EachRank(0,1,2))

        /// <summary>
        /// After division the range is 0.1 to 0.25; the minimum has to stay below the maximum for
        /// the range to make sense.
        /// </summary>
        public static float RATE_ALL_GOOD_BONUS_MIN        = (float)1.00 / 10.0F; //打工大成功时的奖励概念比最小值
        public static float RATE_ALL_GOOD_BONUS_MAX        = (float)2.50 / 10.0F; //打工大成功时的奖励概念比最大值

        //前提条件，技能的最大数量为7个，6个的场合，1个的场合
        //倍率最大为3，依赖関係で2.5-1.8  /  則是1.6あたり
        //1.3 - 1
        public static float RATE_RANK_1                    = (float)85 / 100.0F;//打工大成功结算算法A-排名1的名次倍率
        /// <summary>
        /// These evaluate to 0.85 and 0.55. Rank 3 evaluates to 0, so anything multiplied by it
        /// gives nothing.
        /// </summary>
        public static float RATE_RANK_2                    = (float)55 / 100.0F;//打工大成功结算算法A-排名2的名次倍率
        public static float RATE_RANK_3                    = (float) 0 / 100.0F;//打工大成功结算算法A-排名3的名次倍率

        //金備点儿等级
        public static float[] MONEY_SKILL_MULTI_ARR        = new float[]{2.0F, 3.0F};//金备点儿2阶段倍率
        public static float[] POINT_SKILL_MULTI_ARR        = new float[]{1.3F, 1.6F};//point2阶段倍率


        /// <summary>
        /// Opaque colors for the two stages. NO_MONEY_HELP_SKILL_TEXT_COLOR_ARR and
        /// NO_POINT_HELP_SKILL_TEXT_COLOR_ARR repeat the same RGB values at alpha 0.25.
        /// </summary>
        public static Color[] MONEY_SKILL_LEVEL_COLOR_ARR  = new Color[] { new Color(1.0f, 1.0f, 0f, 1),     new Color(1.0f, 0.5882353f, 0f, 1f)};   //金备点儿2阶段颜色    赤  黄
        public static Color[] POINT_SKILL_LEVEL_COLOR_ARR  = new Color[] { new Color(0.0f, 1.0f, 0.3529412f,1), new Color(0.101960786f, 1f, 0.6117647f, 1)};//point2阶段颜色      青蓝 蓝

        public static Color[] NO_MONEY_HELP_SKILL_TEXT_COLOR_ARR = new Color[]{ new Color(1.0f, 1.0f, 0f, 0.25f), new Color(1.0f, 0.5882353f, 0f, 0.25f) };//金备点儿2阶段颜色    赤  黄
        public static Color[] NO_POINT_HELP_SKILL_TEXT_COLOR_ARR = new Color[] { new Color(0.0f, 1.0f, 0.3529412f, 0.25f), new Color(0.101960786f, 1f, 0.6117647f, 0.25f) };//point2阶段颜色      青 蓝


        public static Color NO_HELP_SKILL_ICON_COLOR = new Color(0.25490198f,0.25490198f,0.49019608f,1);//没有金备点儿时点儿用作Icon的颜色
        //属性
        public static string[] PASS_ATTRIBUTE_STR_ARR			  = {"Strength" , "Drive"     , "Calculation" , "Performance"};//各属性枚举,利用它来索引除使用过他属性分。字符串型名称      - //点击ALL_GOOD确定（每一个威信，每个顺序是1硬币：1点儿威信，每个顺序2硬币：2点儿威信，每个顺序是3硬币：4点儿威信） 
        /// <summary>
        /// The nine names match PLAYER_DATA_INT_ENUM ChurchTP through SentinalTP (7–15) in the same
        /// order. PASS_ATTRIBUTE_STR_ARR matches Strength through Performance (0–3).
        /// </summary>
        public static string[] TECH_TYPE_STR_ARR                  = {"ChurchTP"   , "MineTP"  , "ExpressTP"   , "HandymanTP"   , "ColosseumTP" , "InformerTP" , "ClubTP" , "INDFTP"  , "SentinalTP"};//点儿用额威信取决.字典的keyvalue
    }
}
