/*
 * System constants: a save folder under Application.dataPath, lists of main-camera component
 * names, separators for ID condition strings, and a message-type enum. FILE_PATH is built once
 * when the class is first used.
 */
using UnityEngine;


namespace GlobalValues
{
    public class SYSTEM_PARAMETER
    {
        //保存地址
        public static string FILE_PATH = Application.dataPath + "/MyData/";


        //Camera表示所有的相机组件
        public static string[] CAMERA_NONE_EFFECT_COMPONENT = new string[] 
        { "Main Camera (UnityEngine.Transform)"         ,       "Main Camera (UnityEngine.Camera)"  ,
          "Main Camera (GameInit)"                      ,       "Main Camera (AwakeActiveSetting)"  ,
          "Main Camera (UnityEngine.AudioListener)"     ,       "Main Camera (StartMenuInit)"
        };

        //Camera的时效果用的都是4面常识Camera半导体Snapof CAMERA_EFFECT_COMPONENT copy后删除这俩个
        public static string[] CAMERA_EFFECT_DIGITAL_COMPONENT = new string[] 
        { "Main Camera (CameraFilterPack_AAA_SuperComputer)" ,  "Main Camera (CameraFilterPack_TV_Chromatical)"};

        //ID字串的分隔: "A or B&C" , &隔开的每组都要有, 组里or隔开的有一个就好(不分大小写)
        public static char IDStrSplitChar = '&';
        /// <summary>
        /// For "A or B&amp;C", splitting on '&amp;' gives "A or B" and "C". Holding A and C passes,
        /// but A and B alone fails.
        /// </summary>
        public static string RegexOr = "or";

        //System消息类型
        public enum SYSYEM_MSG_ENUM
        {
            /// <summary>
            /// NOTHING is 0, which is the default, so an unset field reads as NOTHING.
            /// </summary>
            NOTHING     = 0,//没有值
            ERROR       = 1,//Debug.LogError    - Error
            WARNNING    = 2,//Debug.LogWarning  - Warnning
        }



    }
}
