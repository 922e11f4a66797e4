using UnityEngine;
namespace GlobalValues {
    /// <summary>
    /// Shared colour constants and comparison and direction enums.
    /// </summary>
    public class GeneralValues
    {
        /// <summary>
        /// Public static fields rather than readonly, so any assignment changes the colour for
        /// every user.
        /// </summary>
        public static Color WHITE_COLOR = new Color(1, 1, 1);
        public static Color BLACK_COLOR = new Color(0, 0, 0);
        public enum Direct_ENUM
        {
            up, down, left, right
        }

        /// <summary>
        /// The order fixes the underlying values: MORE_AND=0, MORE=1, LESS_AND=2, LESS=3. Data that
        /// stores these numbers breaks if the members are reordered.
        /// </summary>
        public enum VALUE_COMPARE_ENUM
        {
            /// <summary>
            /// 大於等於
            /// </summary>
            MORE_AND,
            /// <summary>
            /// 大於
            /// </summary>
            MORE,
            /// <summary>
            /// 小於等於
            /// </summary>
            LESS_AND,
            /// <summary>
            /// 小於
            /// </summary>
            LESS


        }
        /// <summary>
        /// The first four members share values with VALUE_COMPARE_ENUM, and IS=4 and NOT=5 are
        /// added. Casting between the two enums only holds for 0 to 3.
        /// </summary>
        public enum VALUE_COMPARE_ENUM2
        {
            /// <summary>
            /// 大於等於
            /// </summary>
            MORE_AND,
            /// <summary>
            /// 大於
            /// </summary>
            MORE,
            /// <summary>
            /// 小於等於
            /// </summary>
            LESS_AND,
            /// <summary>
            /// 小於
            /// </summary>
            LESS,
            /// <summary>
            /// 是
            /// </summary>
            IS,
            /// <summary>
            /// 不是
            /// </summary>
            NOT

        }

        /// <summary>
        /// PLUS=0 and MINUS=1.
        /// </summary>
        public enum ValueSet_ENUM
        {
            /// <summary>
            /// 加法
            /// </summary>
            PLUS,
            /// <summary>
            /// 減法
            /// </summary>
            MINUS


        }
    }
}
