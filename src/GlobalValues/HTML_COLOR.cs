namespace GlobalValues
{
    //富文本颜色标签, 用法: HTML_START + 颜色码 + COLOR_END + 文字 + HTML_END
    public class HTML_COLOR
    {
        public static string HTML_START = "<color=";
        public static string COLOR_END  = ">";
        public static string HTML_END   = "</color>";
    }
}
