/*
 * A tab of the event list: the event's icon, a highlight while it is the open event and a dot
 * while it has news. onClick hands the event id to the callback set by onClickCallback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TagEvent : BaseEvent {
    [SerializeField] private Image m_ImgIcon;
    [SerializeField] private GameObject m_GoFocus;
    [SerializeField] private GameObject m_GoNotify;

    private Action<int> m_ClickCB;

    public override void fillData(object data) {
        base.fillData(data);
        MEventModel model = (MEventModel)data;
        m_ImgIcon.sprite = Util.createSpriteEvent(model.imgId.ToString());
        if (model.isFocus) {
            Util.show(m_GoFocus);
        } else {
            Util.hide(m_GoFocus);
        }
        if (model.hasNotify) {
            Util.show(m_GoNotify);
        } else {
            Util.hide(m_GoNotify);
        }
    }

    public void onClickCallback(Action<int> onClick) {
        m_ClickCB = onClick;
    }

    public void onClick() {
        if (m_ClickCB != null) {
            m_ClickCB(EventID);
        }
    }
}
