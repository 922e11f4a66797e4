/*
 * Opening rich-text color tags for tip titles and bodies, which need a closing </color>, plus a
 * zero tip position.
 */
using UnityEngine;

namespace GlobalValues
{
    public class TIP_PARAMETER
    {
        //如果对代码进行统一可以按照这个写
        public static string DEFAULT_TITLE_COLOR   = "<color=#c770ff>";
        public static string DEFAULT_CONTENT_COLOR = "<color=#ffffff>";
        public static Vector2 TIP_O_POSITION = new Vector2(0f, 0f);
    }

}
