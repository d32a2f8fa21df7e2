/*
 * Generic event cell that shows a description, an optional time and an optional image, and reports
 * its laid-out size. PopupEvent fills a hidden instance of it to measure right-list cells.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventDefault : BaseEvent {
    [SerializeField]
    private Text m_TxtTitle;
    [SerializeField]
    private Text m_TxtTime;
    [SerializeField]
    private Text m_TxtDesc;
    [SerializeField]
    private Image m_Img;

    public override void fillData(object data)
    {
        base.fillData(data);
        MEventModel.MEventInfo _mModel = (MEventModel.MEventInfo)data;

        // The title is always hidden here. When labelTime returns an empty string, the whole
        // container two levels above the time text is hidden.
        Util.hide(m_TxtTitle.gameObject);

        string _labelDen = labelTime(_mModel.time);
        if (string.IsNullOrEmpty(_labelDen))
        {
            Util.hide(m_TxtTime.transform.parent.parent.gameObject);
        }
        else
        {
            Util.show(m_TxtTime.transform.parent.parent.gameObject);
            m_TxtTime.text = _labelDen;
        }

        m_TxtDesc.text = _mModel.desc;

        // Hidden first so a reused cell drops its previous image when the new event has none.
        Util.hide(m_Img.gameObject);
        EventSprite _eventSprite = getEventSprite();
        if (_eventSprite.sprite != null)
        {
            m_Img.sprite = _eventSprite.sprite;
            m_Img.GetComponent<LayoutElement>().preferredWidth = _eventSprite.size.x;
            m_Img.GetComponent<LayoutElement>().preferredHeight = _eventSprite.size.y;
            Util.show(m_Img.gameObject);
        }
    }

    public Vector2 contentSize
    {
        get
        {
            // Forces a layout pass so the rect reflects the text just filled in before it is read.
            Canvas.ForceUpdateCanvases();
            Rect _rectContent = gameObject.GetComponent<RectTransform>().rect;
            return new Vector2(_rectContent.width, _rectContent.height);
        }
    }
}
