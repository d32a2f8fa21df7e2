/*
 * The short message of Util.ShowToast, on a child of the toast canvas. initData shows the text,
 * puts the canvas at the given sorting order and (re)starts the countdown; when it runs out the
 * whole toast is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour {
    public string msg = string.Empty;

    [SerializeField] private Text m_TxtMessage;

    private float m_TimeLeft;

    public void initData(string msg, float seconds, int sortingOrder) {
        this.msg = msg;
        m_TxtMessage.text = msg;
        transform.root.GetComponent<Canvas>().sortingOrder = sortingOrder;
        m_TimeLeft = seconds;
    }

    void Update() {
        m_TimeLeft -= Time.deltaTime;
        if (m_TimeLeft <= 0) {
            Destroy(transform.root.gameObject);
        }
    }
}
