// Stand-in of UnityEngine.UI.ScrollRect: keeps its content, scroll directions and vertical normalized position; no layout or dragging.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        // A scroll view of the scene always has its content; on a blank placeholder a blank one stands in.
        public RectTransform content
        {
            get
            {
                if (m_Content == null && gameObject != null && gameObject.placeholderDepth >= 0)
                    m_Content = Placeholders.Make(typeof(RectTransform), "Content", gameObject.placeholderDepth) as RectTransform;
                return m_Content;
            }
            set => m_Content = value;
        }
        public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
        public bool vertical { get => m_Vertical; set => m_Vertical = value; }
        public float verticalNormalizedPosition { get => m_NormalizedPosition.y; set => m_NormalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
    }
}
