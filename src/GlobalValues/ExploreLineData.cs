using System.Collections.Generic;
using UnityEngine;

namespace GlobalValues
{
    public class ExploreLineData
    {
        public EXPLORE_PARAMETER.LINE_TYPE_ENUM LineType; // 線條的類別
        public Color Color = GeneralValues.WHITE_COLOR; // 線條的顏色
        /// <summary>
        /// LinePointList and CreateObjList have no initializer, so they stay null until assigned.
        /// </summary>
        public List<Vector2> LinePointList; // 畫矩陣線的點清單
        public List<ExploreLineCreateObjUnit> CreateObjList; // 線條可再生成物件的清單
        public Material UniqueMaterial; // 設置 UIParticle 的 Shader (和 ExploreLineCreateObjUnit 做出差別)
    }
}
