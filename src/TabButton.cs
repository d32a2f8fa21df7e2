/*
 * A tab of a tab group. The owner sets id and onClick and marks the chosen tab with one of three
 * looks: a swapped background sprite (TabShowImage / TabHideImage), a bigger scale
 * (TabShowScale / TabHideScale) or full opacity (TabShowAlpha / TabHideAlpha). OnClick runs the
 * owner's callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabButton : MonoBehaviour {
    public int id;
    public CallFunc onClick;

    [SerializeField] private Image m_ImgBgr;
    [SerializeField] private Text m_TxtName;
    [SerializeField] private Sprite m_SpriteShow;
    /// <summary>
    /// Sprites of the unselected look; TabHideImage picks one by index.
    /// </summary>
    [SerializeField] private Sprite[] m_SpritesHide;

    private static Vector3 SCALE_SHOW = new Vector3(1.1f, 1.1f, 1f);
    private const float ALPHA_HIDE = 0.5f;

    public string nameLable {
        set {
            m_TxtName.text = value;
        }
    }

    public void OnClick() {
        if (onClick != null) {
            onClick.execute();
        }
    }

    public void TabShowImage() {
        m_ImgBgr.sprite = m_SpriteShow;
    }

    public void TabHideImage(int index = 0) {
        if (m_SpritesHide != null && index < m_SpritesHide.Length) {
            m_ImgBgr.sprite = m_SpritesHide[index];
        }
    }

    public void TabShowScale() {
        transform.localScale = SCALE_SHOW;
    }

    public void TabHideScale() {
        transform.localScale = Vector3.one;
    }

    public void TabShowAlpha() {
        setAlpha(1f);
    }

    public void TabHideAlpha() {
        setAlpha(ALPHA_HIDE);
    }

    private void setAlpha(float alpha) {
        Color color = m_ImgBgr.color;
        color.a = alpha;
        m_ImgBgr.color = color;
    }
}
