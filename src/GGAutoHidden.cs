/*
 * A tutorial hint that hides itself timeHidden seconds after it is shown, or when tapped, and
 * then runs hiddenSuccess.
 */
using UnityEngine;

public class GGAutoHidden : MonoBehaviour {
    public delegate void callback();

    public callback hiddenSuccess;
    public float timeHidden = 3f;

    private float m_TimeLeft;

    void OnEnable() {
        m_TimeLeft = timeHidden;
    }

    void Update() {
        m_TimeLeft -= Time.deltaTime;
        if (m_TimeLeft <= 0) {
            onHidden();
        }
    }

    public void onHidden() {
        gameObject.SetActive(false);
        if (hiddenSuccess != null) {
            hiddenSuccess();
        }
    }
}
