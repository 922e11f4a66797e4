using UnityEngine;


namespace GlobalValues
{
    /// <summary>
    /// Icon effect lookup indexed by adventure effectType.
    /// </summary>
    public class ADVENTURE_PARAMETER
    {
        /// <summary>
        /// icon發光、搖晃效果套用
        /// id refers to adventure.json "effectType"
        /// </summary>
        public static TIP_ICON_EFFECT_KIND_ENUM[] ICON_EFFECT = new TIP_ICON_EFFECT_KIND_ENUM[18];



        /// <summary>
        /// Values 0 to 3, with NONE=0, which is also the value every array slot starts with.
        /// </summary>
        public enum TIP_ICON_EFFECT_KIND_ENUM
        {
            NONE, IMPORTANT, H, IDOLE
        }

    }

}
