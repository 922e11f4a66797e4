/*
 * Shared battle constants: enums for targets, skill kinds and skill effect kinds, arrays that
 * group effect kinds by how their parameters are checked, and static numbers for rates, delays and
 * damage correction. Every field is public static and none is readonly, so any code can change a
 * value at runtime and every later read sees it. Several groups depend on each other by value. The
 * effect-kind arrays and ATTR_INTERRUPT_DICT hold SKILL_EFFECT_KIND_ENUM members, and
 * TURN_EFFECT_TURN_INT_ENUM values index the TURN_EFFECT_TURN_INT_COMMAND_KIND strings, so
 * renumbering or reordering one side changes what the other means.
 */
using System.Collections.Generic;

namespace GlobalValues
{
    public class FIGHT_PARAMETER
    {
        /// <summary>
        /// Numbering starts at 1, so default(LOSE_CONDITION_TYPE), which is 0, matches no named
        /// member; WIN_CONDITION_TYPE below behaves the same way.
        /// </summary>
        public enum LOSE_CONDITION_TYPE
        {
            NORMAL = 1,//輸掉戦鬥動畫
            TURN = 2   //回合數限制輸掉戦鬥動畫
        }
        public enum WIN_CONDITION_TYPE
        {
            NORMAL = 1
        }

        //4 大属性
        public enum FIGHT_ATTR
        {
            /// <summary>
            /// POWER, DIGIT and TECH are the three real attributes, while ALL and NONE are
            /// selectors; ATTR_INTERRUPT_DICT expands DAMAGE_ALL into the three real ones.
            /// </summary>
            POWER = 1, //力量
            DIGIT = 2, //数码
            TECH  = 3, //技术
            ALL   = 4,
            NONE  = 5
        }

        //4 大主状态
        public enum FIGHT_MAIN_STATE_ENUM
        {
            /// <summary>
            /// Values equal those of TARGET_KIND_ENUM, with PLAYER as 0 and ENEMY/EMEMY as 1, so an
            /// int cast between the two enums keeps the side.
            /// </summary>
            PLAYER = 0,//先攻
            ENEMY  = 1,//后攻
        }
        //4 目标类型 玩家/敌人
        public enum TARGET_KIND_ENUM
        {
            PLAYER = 0,
            EMEMY  = 1,
        }

        //具体的目标类型(决定动画和后续的处理)，没有整合，分玩家类和敌方多个类(编辑器)
        public enum TARGET_ENUM
        {
            //玩家类 
            PLAYER_SELF          = 1,//自己
            PLAYER_FIRST_ENEMY   = 2,//对方第一位敌人
            PLAYER_ALL_ENEMIES   = 3,//对方全体敌人
            /// <summary>
            /// Player and enemy targets are interleaved by value: player targets are 1, 2, 3, 8 and
            /// 10, and enemy targets are 4, 5, 6, 7 and 9. A numeric range can't tell which side a
            /// target belongs to, so tests have to name the members.
            /// </summary>
            PLAYER_ALL_PLAYER    = 8,
            PLAYER_LAST_ENEMY    = 10,

            //敌方类
            ENEMY_PLAYER       = 4,//对方玩家
            ENEMY_SELF         = 5,//自己，未用，没有目标
            ENEMY_ALL_ENEMIES  = 6,//对方所有敌人
		    ENEMY_NEAR_ENEMY   = 7,
            ENEMY_ALL_PLAYER   = 9,
        }

        //2 技能种类
        public enum SKILL_KIND_ENUM
        {          
            NONE    = 0,//无类型，正常不会使用后继技能
            HURT    = 1,//伤害类
            HEAL    = 2,//治愈类
            BUFF    = 3,//BUFF类
            DEBUFF  = 4,//DEBUFF类
            AID     = 5,//辅助类        
            SPECIAL = 6,//特殊类        
        }

        //25 技能效果类 parameter_a , parameter_b   从下一次攻击开始计算 //伤害类型 无属性类型加了NONE
        public enum SKILL_EFFECT_KIND_ENUM
        {
          //伤害类
            DAMAGE_NONE  = 12,//无属性伤害				        	//不加成
			/// <summary>
			/// DAMAGE_POWER through DAMAGE_ALL share values 1–4 with FIGHT_ATTR POWER through ALL,
			/// so an int cast lines up for these four. DAMAGE_NONE (12) and FIGHT_ATTR.NONE (5) do
			/// not match.
			/// </summary>
			DAMAGE_POWER = 1, //力量对应属性伤害					//力量
            DAMAGE_DIGIT = 2, //数码对应属性伤害					//数码
            DAMAGE_TECH  = 3, //技术对应属性伤害					//技术
            DAMAGE_ALL   = 4, //总和最高属性伤害					//最高的属性
            
            //子弹类 无属性子弹类造成没有影响
            DAMAGE_TURN_POWER = 5,//力量对应属性子弹伤害				//力量
            /// <summary>
            /// Each DAMAGE_TURN_x is the matching instant DAMAGE_x plus 4 (POWER goes from 1 to 5,
            /// ALL from 4 to 8). DAMAGE_TURN_NONE is 13, one above DAMAGE_NONE, so the offset does
            /// not hold for the pair without an attribute.
            /// </summary>
            DAMAGE_TURN_DIGIT = 6,//数码对应属性子弹伤害				//数码
            DAMAGE_TURN_TECH  = 7,//技术对应属性子弹伤害				//技术
            DAMAGE_TURN_ALL   = 8,//总和最高属性子弹伤害				//最高的属性
            DAMAGE_TURN_NONE  = 13,//无属性子弹伤害						//不加成

            //治愈类	
            HEAL = 10,		   //即时治愈						
            /// <summary>
            /// HEAL_TURN is in both SKILL_EFFECT_KIND_DOT_TURN_ENUM_ARR and
            /// SKILL_EFFECT_PARA_B_NOT_ZERO_ENUM_ARR, while instant HEAL is in neither.
            /// </summary>
            HEAL_TURN = 11,	   //子弹治愈(回合数结束治愈)

            //HP类
            HPMAX_UP   = 20,	   //HP上限上升(回合数结束治愈)
            HPMAX_DOWN = 21,	   //HP上限上升(下次行动开始)

            //过载类
            OVERLOAD_UP		 = 30,	//过载值上升
            /// <summary>
            /// Only this turn variant is in the DOT and parameter-B arrays; OVERLOAD_UP appears in
            /// no lookup array in this class.
            /// </summary>
            OVERLOAD_TURN_UP = 31,//过载子弹类(过载上升-回合数结束时)		

            //技能无法使用类
            NO_USE_HEAD  = 40,	//下次头部攻击无法发动1次
            /// <summary>
            /// NO_USE_HEAD, NO_USE_BODY and NO_USE_LIMBS are numerically 40 plus
            /// GAME_PARAMETER.EquipmentType_ENUM HEAD 0, BODY 1 and LIMBS 2. NO_USE_CHIP jumps to
            /// 46. All four together make up SKILL_EFFECT_PARA_A_NOT_ZERO_ENUM_ARR.
            /// </summary>
            NO_USE_BODY  = 41,	//下次胴体攻击无法发动1次
            NO_USE_LIMBS = 42,	//下次无法发动1次
            NO_USE_CHIP  = 46,	//下次无法发动芯片1次

            //BUFF DEBUFF类
            ATK_DAMAGE_INCREASE_UP = 50,//攻击方对敌方伤害提升      (下次行动开始)
            /// <summary>
            /// The four damage modifiers, 50–53, split by side: 50 and 51 help the holder and 52
            /// and 53 count against it. All four are in both the buff/debuff array and the
            /// parameter-B array.
            /// </summary>
            DEF_DAMAGE_REDUCE_UP = 51,	//防守方受到攻击伤害降低      (下次行动开始)

            ATK_DAMAGE_REDUCE_UP   = 52,//攻击方对敌方伤害降低      (下次行动开始)
            DEF_DAMAGE_INCREASE_UP = 53,//防守方受到攻击伤害提升      (下次行动开始)


            //暴击类	
            CRITICAL_UP		= 60,//暴击率上升	(下次行动开始)
            CRITICAL_DOWN	= 61,//暴击率下降	(下次行动开始)

            //命中类
            HIT_UP		= 62,//命中率上升	(下次行动开始)
            HIT_DOWN	= 63,//命中率下降	(下次行动开始)

            //回避類
            DODGGE_UP	= 64,//回避率上升	(下次行动开始)
            DODGGE_DOWN	= 65,//回避率下降	(下次行动开始)

            ADD_UNHIDE_RATE_TURN = 70,//下回合隐藏和攻击命中率上升
            /// <summary>
            /// DIZZY is grouped with the buffs and debuffs in SKILL_BUFF_OR_DEBUFF_ENUM_ARR and
            /// also sits in the parameter-B array.
            /// </summary>
            DIZZY = 71,//眩暈(该頭部或胴體還是攻撃行動之外的行動做出選択后，該行動結束后結束)

            //挑発类 具体实现查看代码
            CHANGE_NEXT_ENEMYACTIONS = 80,//下一回合的敌人行动固定为指定的技能
            /// <summary>
            /// Values 80 and 81 are in none of the lookup arrays in this class, so checks that work
            /// from those arrays pass over them.
            /// </summary>
            CHANGE_THIS_ACTION = 81,//勾引效果，改变本次玩家但被动技能的目标为做本技能的敌人角色
        }

        //回合结束效果执行命令
        public enum TURN_EFFECT_COMMAND_KIND
        {
            VAR_INT = 0,	//内部数值执行
            TURN_INT = 1,//TurnID执行
            /// <summary>
            /// UPDATE_VALUE is an alias with value 0, so it compares equal to VAR_INT. A switch
            /// can't hold separate case labels for both, and ToString on either value may return
            /// either name.
            /// </summary>
            UPDATE_VALUE = VAR_INT,//内部数值执行(VAR_INT的别名,CommandStr为"类名^栏位名")
        }

        //回合结束时的效果用指令
        public static string[] TURN_EFFECT_TURN_INT_COMMAND_KIND =
         {"TURN_DAMAGE" , //回合结束时执行伤害
            "TURN_HEAL",//回合结束时的治愈效果
            "TURN_OVERLOAD"//回合结束时的过载效果  
            };//只检测TURN_INT
        //TURN_EFFECT_TURN_INT_COMMAND_KIND的索引
        public enum TURN_EFFECT_TURN_INT_ENUM
        {
            /// <summary>
            /// Each value is a position in TURN_EFFECT_TURN_INT_COMMAND_KIND; for example,
            /// TURN_EFFECT_TURN_INT_COMMAND_KIND[(int)HEAL] yields "TURN_HEAL". Reordering the
            /// array or the enum breaks this mapping.
            /// </summary>
            DAMAGE   = 0,//TURN_DAMAGE
            HEAL     = 1,//TURN_HEAL
            OVERLOAD = 2,//TURN_OVERLOAD
        }

        //技能类型(SkillData.Class)
        public enum CLASS_ENUM
        {
            /// <summary>
            /// ACTIVE is the only member and starts at 1, so casting a Class value of 0 gives an
            /// unnamed CLASS_ENUM value instead of failing.
            /// </summary>
            ACTIVE = 1,//主动技
        }

        //回合结束效果处理的等待时间
        public static float WAIT_TURN_EFFECT_DEAL_TIME = 0.5F;

        //HP检查动画的延迟
        public static float HP_CHECK_ANIME_DELAY = 0.5F;

        //低HP的比例
        public static float LOW_HP_PERCENT = 0.2F;

        //回合效果不倒数的回合数
        public static int TURN_EFFECT_NOT_COUNT_DOWN_NUMBER = 99;

        //属性打断时过载增加的倍数
        public static float INTTERRUPT_ADD_OVERLOAD_MULTIPLE = 2F;

        //眩暈动画淡出时间
        public static float DIZZY_ANIME_FADE_TIME = 0.5F;

        //相应等级的必须计算字段，在计算判断的时候使用(这样不会有多余的计算,也不需要条件判断，只要每个技能用数值的长度来判断用那个函数)，
        public static SKILL_EFFECT_KIND_ENUM[] SKILL_BUFF_OR_DEBUFF_ENUM_ARR = new SKILL_EFFECT_KIND_ENUM[]
        {
            SKILL_EFFECT_KIND_ENUM.ATK_DAMAGE_INCREASE_UP, SKILL_EFFECT_KIND_ENUM.DEF_DAMAGE_REDUCE_UP,
            SKILL_EFFECT_KIND_ENUM.ATK_DAMAGE_REDUCE_UP,   SKILL_EFFECT_KIND_ENUM.DEF_DAMAGE_INCREASE_UP,
            SKILL_EFFECT_KIND_ENUM.CRITICAL_UP,            SKILL_EFFECT_KIND_ENUM.CRITICAL_DOWN,
            SKILL_EFFECT_KIND_ENUM.HIT_UP,                 SKILL_EFFECT_KIND_ENUM.HIT_DOWN,
            SKILL_EFFECT_KIND_ENUM.DODGGE_UP,              SKILL_EFFECT_KIND_ENUM.DODGGE_DOWN,
            SKILL_EFFECT_KIND_ENUM.ADD_UNHIDE_RATE_TURN,   SKILL_EFFECT_KIND_ENUM.DIZZY
        };//Buff或者Debuff的技能效果类种类，算法需要区分DAMAGE_TURN

        /// <summary>
        /// Holds exactly the seven over-time kinds: the five DAMAGE_TURN variants, HEAL_TURN and
        /// OVERLOAD_TURN_UP. No kind here is also in SKILL_BUFF_OR_DEBUFF_ENUM_ARR.
        /// </summary>
        public static SKILL_EFFECT_KIND_ENUM[] SKILL_EFFECT_KIND_DOT_TURN_ENUM_ARR = new SKILL_EFFECT_KIND_ENUM[]
        {
            SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_NONE, SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_POWER,
            SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_DIGIT, SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_TECH,
            SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_ALL,  SKILL_EFFECT_KIND_ENUM.HEAL_TURN,
            SKILL_EFFECT_KIND_ENUM.OVERLOAD_TURN_UP
        };//DOT伤害的技能效果类种类，算法需要区分DAMAGE_TURN

        /// <summary>
        /// Holds only the four NO_USE kinds, and none of them appears in the parameter-B array, so
        /// the two not-zero checks cover separate sets of kinds.
        /// </summary>
        public static SKILL_EFFECT_KIND_ENUM[] SKILL_EFFECT_PARA_A_NOT_ZERO_ENUM_ARR = new SKILL_EFFECT_KIND_ENUM[]
        {
            SKILL_EFFECT_KIND_ENUM.NO_USE_HEAD, SKILL_EFFECT_KIND_ENUM.NO_USE_BODY,
            SKILL_EFFECT_KIND_ENUM.NO_USE_LIMBS, SKILL_EFFECT_KIND_ENUM.NO_USE_CHIP
        };//参数A不能为0的技能效果类种类，算法需要区分该项
        /// <summary>
        /// Contains every kind from SKILL_EFFECT_KIND_DOT_TURN_ENUM_ARR and
        /// SKILL_BUFF_OR_DEBUFF_ENUM_ARR. Instant damage, HEAL, the HPMAX kinds, OVERLOAD_UP, the
        /// NO_USE kinds and the provocation kinds are absent.
        /// </summary>
        public static SKILL_EFFECT_KIND_ENUM[] SKILL_EFFECT_PARA_B_NOT_ZERO_ENUM_ARR = new SKILL_EFFECT_KIND_ENUM[]
        {
            SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_NONE,       SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_POWER,
            SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_DIGIT,      SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_TECH,
            SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_ALL,        SKILL_EFFECT_KIND_ENUM.HEAL_TURN,
            SKILL_EFFECT_KIND_ENUM.OVERLOAD_TURN_UP,
            SKILL_EFFECT_KIND_ENUM.ATK_DAMAGE_INCREASE_UP, SKILL_EFFECT_KIND_ENUM.DEF_DAMAGE_REDUCE_UP,
            SKILL_EFFECT_KIND_ENUM.ATK_DAMAGE_REDUCE_UP,   SKILL_EFFECT_KIND_ENUM.DEF_DAMAGE_INCREASE_UP,
            SKILL_EFFECT_KIND_ENUM.CRITICAL_UP,            SKILL_EFFECT_KIND_ENUM.CRITICAL_DOWN,
            SKILL_EFFECT_KIND_ENUM.HIT_UP,                 SKILL_EFFECT_KIND_ENUM.HIT_DOWN,
            SKILL_EFFECT_KIND_ENUM.DODGGE_UP,              SKILL_EFFECT_KIND_ENUM.DODGGE_DOWN,
            SKILL_EFFECT_KIND_ENUM.DODGGE_UP,              SKILL_EFFECT_KIND_ENUM.ADD_UNHIDE_RATE_TURN,
            SKILL_EFFECT_KIND_ENUM.DODGGE_DOWN,            SKILL_EFFECT_KIND_ENUM.DIZZY
        };//参数B不能为0的技能效果类种类，算法需要区分该项，区分会计算


        /// <summary>
        /// The array is empty, so a Contains check against it returns false for every effect kind
        /// until entries are added.
        /// </summary>
        public static SKILL_EFFECT_KIND_ENUM[] NO_HIDE_SKILL_EFFECT_KIND_ARR = new SKILL_EFFECT_KIND_ENUM[0];//主动攻击类的技能效果 - 这类攻击类效果做的，不视为做敌敌方做过攻击行动，所以隐藏的角色对此可攻击

        //属性打断
        public static int INTERUPT_NOT_EXECUTE_TIME = 2;//打断使用不发动的时间

        //各伤害技能效果对应的属性打断属性
        public static Dictionary<SKILL_EFFECT_KIND_ENUM, List<FIGHT_ATTR>> ATTR_INTERRUPT_DICT = new Dictionary<SKILL_EFFECT_KIND_ENUM, List<FIGHT_ATTR>>()
        {
            { SKILL_EFFECT_KIND_ENUM.DAMAGE_ALL,   new List<FIGHT_ATTR>() { FIGHT_ATTR.DIGIT, FIGHT_ATTR.POWER, FIGHT_ATTR.TECH } },
            { SKILL_EFFECT_KIND_ENUM.DAMAGE_POWER, new List<FIGHT_ATTR>() { FIGHT_ATTR.POWER } },
            { SKILL_EFFECT_KIND_ENUM.DAMAGE_DIGIT, new List<FIGHT_ATTR>() { FIGHT_ATTR.DIGIT } },
            { SKILL_EFFECT_KIND_ENUM.DAMAGE_TECH,  new List<FIGHT_ATTR>() { FIGHT_ATTR.TECH } },
        };

        //第二次伤害的延迟
        public static float SECOND_HURT_DELAY = 0.5F;

        public static float FIGHT_SPEED_UP = 5.0F;//20180821 加速快进状态数字

        /// <summary>
        /// These are per-point gains: 100 points of the attribute add 100 × 0.005 = 0.5 to the
        /// related rate, and all three share the same 0.005 slope.
        /// </summary>
        public static float Bouns_PowerToCriticalRate = 0.005F;//力量对暴击率的增益比
        public static float Bouns_DigitToAccuracy = 0.005F;	//数码对命中率的增益比
        public static float Bouns_TechToDodge = 0.005F;		//技术对回避率的增益比

        public static float Hero_BaseAtkCount = 0.33F;			//玩家攻击补正
        public static float Hero_BaseDefCount = 0.16F;			//玩家防守补正
        /// <summary>
        /// Hero and enemy critical damage are both 0.3 but are kept in separate fields, so changing
        /// one leaves the other side unchanged.
        /// </summary>
        public static float Hero_BaseCriticalDamage = 0.3F;       //玩家的基础暴击伤害
        public static float Enemy_BaseCriticalDamage = 0.3F;	//敌人的基础暴击伤害

		/// <summary>
		/// These three use a scale on which the base hit rate is 100, unlike the fractional Bouns_
		/// and critical-damage values above them.
		/// </summary>
		public static float Hero_BaseCriticalRate = 5F;	//玩家的基础暴击率比
        public static float Hero_BaseHitRate = 100F;			//玩家的基础			    命中率比
        public static float Hero_BaseDodgeRate = 5F;		    //玩家的基础			    回避率比

        public static float Hero_BaseDamageIncrease = 0.05F;	    //玩家的基础伤害比 ATK_DAMAGE_INCREASE_UP (BUFF_RATE/DEBUFF_RATE 只取一次)
        public static float Hero_BaseDamageReduce = 0.05F;		//玩家的基础伤害比  DEF_DAMAGE_REDUCE_UP (BUFF_RATE/DEBUFF_RATE 只取一次)

        /// <summary>
        /// At 0.5, a 200-damage hit or a 200-point heal counts as 100 toward attribute
        /// interruption. The two ratios are separate fields and can be set to different values.
        /// </summary>
        public static float Damage_Interupt = 0.5F;//伤害对属性打断的比例 为属性时 //20180827 伤害改为一半
        public static float Heal_Interupt = 0.5F;//治愈对属性打断的比例 为属性时 //20180827 治愈改为一半

        /// <summary>
        /// At 3, any chip beyond the third in one chosen action goes over the limit.
        /// </summary>
        public static int CHIP_NUMBER_MAX = 3;//选择行动中的最大芯片使用数

        //技能ID检查时忽略的ID
        public static int[] CHECK_SKILL_ID_IGNORE_ARR = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 91, 92, 93, 94, 95, 96, 97, 98, 99, 100 };

        //测试用图片
        public static string[] TEST_IMAGE_ARR = new string[] { "skill_100" };

        //敌人情报ID检查时忽略的ID
        public static int[] CHECK_ENEMY_INFO_ID_IGNORE_ARR = new int[] { 1, 2, 3, 4, 5, 6, 7, 10 };
    }
}
