// Stand-in for UnityEngine.UI layout and scrolling (ScrollRect, LayoutElement, groups, scaler, fitter): settings only, no layout pass.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        [SerializeField] RectTransform m_Content;

        public RectTransform content => m_Content;
        public Vector2 velocity { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
    }

    public class LayoutElement : MonoBehaviour
    {
        /// <summary>
        /// Defaults to 0 here; Unity's LayoutElement starts at -1, meaning not set.
        /// </summary>
        public float preferredWidth { get; set; }
        public float preferredHeight { get; set; }
    }

    public abstract class LayoutGroup : MonoBehaviour
    {
        public TextAnchor childAlignment { get; set; }
    }

    public class VerticalLayoutGroup : LayoutGroup { }

    public class CanvasScaler : MonoBehaviour
    {
        public enum ScreenMatchMode { MatchWidthOrHeight }

        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
        public ScreenMatchMode screenMatchMode { get; set; }
    }

    public class ContentSizeFitter : MonoBehaviour
    {
        public enum FitMode { PreferredSize }

        public FitMode horizontalFit { get; set; }
    }
}
