/*
 * Option defaults and lookup tables for text speed, volume, language and resolution.
 * GET_VALUE_ENUM numbers the option slots from 0 to 10. LanguageTypeArr supplies the language
 * codes and also the keys of MODIFIED_TALK_SPEED_ARR, where English uses 1 and the other three use
 * 4. Each range array has three points: the talk-speed range rises 2, 30, 60 and the auto-wait
 * range falls 4, 2, 0.
 */
using System.Collections.Generic;
using Language.Lua;


namespace GlobalValues
{
    public class SETTING_PARAMETER
    {
        //Option 获得值
        public enum GET_VALUE_ENUM
        {
            TALK_SPEED          = 0 ,//文字显示速度
            TALK_FRAME_ALPHA    = 1 ,//文字框的Alpha值
            VOLUME_ALL          = 2 ,//整体音量
            VOLUME_BGM          = 3 ,//BGM音量
            VOLUME_SOUND        = 4 ,//音效音量
            VOLUME_VOICE        = 5 ,//语音音量
            LANGUAGE            = 6 ,//语言
            RESOLUTION_INDEX    = 7 ,//分辨率下标
            TALK_CPS            = 8,//CPS速度修正
            PASS_TIME           = 9,//经过文章的ON OFF
            AUTO_WAIT_SPEED     = 10,//AUTO_WAIT SPEED
        }

        //语言种类 枚举(为了逻辑把语言种类枚举使用于各个语言的声音文件)
        public static string[] LanguageTypeArr = {  "Default" ,     //默认
                                                    "zh-CN",        //简体中文
                                                    "en",           //英文
                                                    "ja"            //日文
                                                    };

        //各CPS的文字显示速度
        public static Dictionary<string,float> MODIFIED_TALK_SPEED_ARR = new Dictionary<string,float>
        {
            {LanguageTypeArr[0], 4f }, //默认
            {LanguageTypeArr[1], 4f }, //简中     汉字对应文字位
            {LanguageTypeArr[2], 1f }, //英文
            {LanguageTypeArr[3], 4f }  //日文     假名对应文字位

        };

        //语开始->结束对应听8速范囲 最快->原声->最慢
        public static float[] DEFAULT_TALK_SPEED_RANGE_ARR = { 2F , 30F , 60F };

        //语音乐速度基础值 
        public static float[] AUTO_WAIT_SPEED_RANGE_ARR = { 4F, 2F, 0F };

        //点击后自动等待秒数
        public static float DEFAULT_AUTO_WAIT_SPEED = 0.5f;

        //文章的CPS，是秒。表示2个单词不相同时的时间为3000ms。全秒到秒，最大200CPS：原来的速度(换算系数相同)2---满--1倍--120 秒
        public static float DEFAULT_TALK_SPEED = 0.5f; 

        //文字框的透流度
        public static float DEFAULT_TALK_FRAME_ALPHA = 1;

        //音量百分率
        public static float DEFAULT_VOLUME_ALL   = 1f;//整体音量
        /// <summary>
        /// Defaults are fractions of full volume: BGM and sound effects start at half, while master
        /// and voice start at full.
        /// </summary>
        public static float DEFAULT_VOLUME_BGM   = 0.5f;//BGM音量
        public static float DEFAULT_VOLUME_SOUND = 0.5f;//音效音量
        public static float DEFAULT_VOLUME_VOICE = 1f;//语音音量



        //追加
        public static int DEFAULT_RESOLUTION_INDEX = 0;//画面分辨率默认值

        /// <summary>
        /// DEFAULT_RESOLUTION_INDEX 0 selects 1920×1080. The first three entries are 16:9 and the
        /// last, 800×600, is 4:3. The list order defines what each stored index means.
        /// </summary>
        public static List<Tuple<int,int>> ResolutionList = new List<Tuple<int,int>>
        { new Tuple<int,int>(1920,1080),
          new Tuple<int,int>(1600,900),
          new Tuple<int,int>(1280,720),
          new Tuple<int,int>(800,600)
        };



    }
}
