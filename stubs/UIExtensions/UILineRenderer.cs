// Stand-in of Unity UI Extensions (UnityEngine.UI.Extensions.UILineRenderer): a UI line that keeps its points; nothing is drawn.
namespace UnityEngine.UI.Extensions
{
    public class UILineRenderer : MaskableGraphic
    {
        [SerializeField] Vector2[] m_points = new Vector2[0];

        public Vector2[] Points
        {
            get => m_points;
            set => m_points = value ?? new Vector2[0];
        }
    }
}
