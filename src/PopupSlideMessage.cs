/*
 * The scrolling server notice of Util.ShowSlideMessage. SetContentSlide swaps the text (a notice
 * that arrives while one is shown replaces it); Play slides the text across for SHOW_TIME seconds,
 * then marks itself destroy and removes the notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupSlideMessage : MonoBehaviour {
    public bool destroy = false;

    [SerializeField] private Text m_TxtContent;

    private const float SHOW_TIME = 10f;
    private float m_TimeLeft = SHOW_TIME;
    private bool m_Playing = false;

    public void SetContentSlide(string msg) {
        m_TxtContent.text = msg;
        m_TimeLeft = SHOW_TIME;
    }

    public void Play() {
        m_Playing = true;
        m_TxtContent.transform.localPosition = new Vector3(Screen.width, 0, 0);
        Util.MoveGameObject(m_TxtContent.gameObject, new Vector3(-Screen.width, 0, 0), SHOW_TIME, GoEaseType.Linear);
    }

    void Update() {
        if (!m_Playing || destroy) {
            return;
        }
        m_TimeLeft -= Time.deltaTime;
        if (m_TimeLeft <= 0) {
            destroy = true;
            Destroy(transform.root.gameObject);
        }
    }
}
