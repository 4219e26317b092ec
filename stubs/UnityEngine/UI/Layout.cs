// Stand-in for Unity's UnityEngine.UI ScrollRect, LayoutGroup, GridLayoutGroup and GraphicRaycaster (no layout engine).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Only stores scroll and grid settings. Unlike Unity, no layout runs, setting the scroll
    /// position moves no content, and no raycasts are made.
    /// </summary>
    public class ScrollRect : UIBehaviour
    {
        private RectTransform m_Content;
        private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { m_NormalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        private Vector2 m_CellSize = new Vector2(100f, 100f);

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }
}
