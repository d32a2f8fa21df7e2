/*
 * Event cell that shows only the formatted time and lets a claim button report EventID to the
 * registered receiver.
 */
using UnityEngine;
using UnityEngine.UI;

public class Event1 : BaseEvent {
    [SerializeField]
    private Text m_TxtTime;

    public override void fillData(object data)
    {
        base.fillData(data);
        MEventModel.MEventInfo _mModel = (MEventModel.MEventInfo)data;
        m_TxtTime.text = labelTime(_mModel.time);
    }

    /// <summary>
    /// Same effect as onEventReceive: nothing happens when no receiver is registered.
    /// </summary>
    public void onClaim()
    {
        if (m_EventReceiveCB != null)
        {
            m_EventReceiveCB(EventID);
        }
    }
}
