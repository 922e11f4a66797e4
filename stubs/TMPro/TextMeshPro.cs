// Stand-in of TextMesh Pro (TMPro): TMP_Text/TextMeshProUGUI UI graphics and TMP_FontAsset that keep the text, font and sizes they are given; nothing is laid out or drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
        public Material material;
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] protected TMP_FontAsset m_fontAsset;
        [SerializeField] protected Material m_sharedMaterial;
        [SerializeField] protected float m_fontSize = 36f;
        [SerializeField] protected float m_fontSizeMax = 72f;
        [SerializeField] protected float m_characterSpacing;

        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public TMP_FontAsset font { get => m_fontAsset; set => m_fontAsset = value; }
        public virtual Material fontSharedMaterial { get => m_sharedMaterial != null ? m_sharedMaterial : m_fontAsset != null ? m_fontAsset.material : null; set => m_sharedMaterial = value; }
        /// <summary>
        /// Setting any of these here only stores the value, whereas TextMesh Pro also marks the
        /// text mesh and layout dirty for a rebuild.
        /// </summary>
        public float fontSize { get => m_fontSize; set => m_fontSize = value; }
        public float fontSizeMax { get => m_fontSizeMax; set => m_fontSizeMax = value; }
        public float characterSpacing { get => m_characterSpacing; set => m_characterSpacing = value; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
