namespace GlobalValues
{
    public class ERROR_PARAMETER
    {
        //颜色图片名称的后缀, 图名为 前缀 + 颜色编号 + 后缀 (目前图名没有后缀, 例 quest_bg_1)
        public static string COLOR_IMAGE_PATH_END = "";
    }
}
