/*
 * A hero stat bar (bomb count, power, speed): the min to max range as text and a fill that grows
 * with max up to MAX_VALUE.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterIndex : MonoBehaviour {
    [SerializeField] private Text m_TxtValue;
    [SerializeField] private Image m_ImgFill;

    private const float MAX_VALUE = 10f;

    public void setData(float min, float max) {
        m_TxtValue.text = min + " - " + max;
        m_ImgFill.fillAmount = Mathf.Clamp01(max / MAX_VALUE);
    }
}
