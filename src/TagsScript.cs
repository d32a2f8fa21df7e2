/*
 * A tab of the inventory, chat, shop and ranking tab rows. turnOn / turnOff swap the selected and
 * plain looks; onClick hands the tab's ID to the callback set by callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TagsScript : MonoBehaviour {
    [SerializeField] private int m_ID;
    [SerializeField] private Text m_TxtLabel;
    [SerializeField] private GameObject m_GoOn;
    [SerializeField] private GameObject m_GoOff;

    private Action<int> m_OnTag;

    public int ID {
        get { return m_ID; }
        set { m_ID = value; }
    }

    public string Label {
        set { m_TxtLabel.text = value; }
    }

    public void turnOn() {
        Util.show(m_GoOn);
        Util.hide(m_GoOff);
    }

    public void turnOff() {
        Util.hide(m_GoOn);
        Util.show(m_GoOff);
    }

    public void callback(Action<int> onTag) {
        m_OnTag = onTag;
    }

    public void onClick() {
        if (m_OnTag != null) {
            m_OnTag(m_ID);
        }
    }
}
