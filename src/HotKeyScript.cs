/*
 * One key binding row of the settings: shows the key bound to its action; onReset puts the
 * default key back.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotKeyScript : MonoBehaviour {
    [SerializeField] private HotKeyEnum m_Key;
    [SerializeField] private Text m_TxtKey;

    void Start() {
        m_TxtKey.text = HotKey.key.getKeyCode(m_Key).ToString();
    }

    public void onReset() {
        HotKey.key.dictKey[m_Key] = new HotKey().getKeyCode(m_Key);
        m_TxtKey.text = HotKey.key.getKeyCode(m_Key).ToString();
    }
}
