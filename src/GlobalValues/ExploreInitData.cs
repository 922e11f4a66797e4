/*
 * Holds one large map's display settings: name key, background and icon sprites, and music file.
 */
using UnityEngine;

namespace GlobalValues
{
    public class ExploreInitData
    {
        public string NameKey = ""; // 大地圖的名稱
        public Sprite BGSpr = null; // 大地圖的背景
        public Sprite IconSpr = null; // 大地圖的圖片
        public string BGMFile = ""; // 音樂檔
    }
}
