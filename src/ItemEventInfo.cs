/*
 * Event info cell showing the event's name, formatted time, a label and value pair for the
 * player's current progress, and the event image. base.fillData sets EventID first, and that id
 * then selects which label and value are shown. PopupEvent fills a hidden instance of this cell
 * and reads contentSize to size info cells whose ids are defined in EventEnum.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ItemEventInfo : BaseEvent {
    [SerializeField]
    private Text m_TxtTitle;
    [SerializeField]
    private Text m_TxtTime;
    [SerializeField]
    private Text m_TxtCurrent1;
    [SerializeField]
    private Text m_TxtCurrent2;
    [SerializeField]
    private Image m_Img;

    public override void fillData(object data)
    {
        base.fillData(data);
        MEventModel.MEventInfo _mModel = (MEventModel.MEventInfo)data;

        m_TxtTitle.text = _mModel.name;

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


        string _label1 = string.Empty;
        // The value defaults to current_value as text; ids 2 and 5 replace it with a looked-up
        // name or a fallback label.
        string _label2 = _mModel.current_value + string.Empty;
        if (EventID == 1)
        {
            string _captientai = ScriptLocalization.Caphientai;
            _label1 = _captientai;
        }
        else if (EventID == 2)
        {
            string _aihientai = ScriptLocalization.Aihientai;
            string _chuathamhiem = ScriptLocalization.Chuathamhiem;
            _label2 = _chuathamhiem;
            _label1 = _aihientai;

            // Scans every gate boss. If several share the id, the last match wins; with no match,
            // the ScriptLocalization.Chuathamhiem fallback stays.
            for (int i = 0; i < DatabaseModel.getInstance().dataAiBoss.gate_boss.Length; i++)
            {
                int _idGateBoss = DatabaseModel.getInstance().dataAiBoss.gate_boss[i].id;
                if (_idGateBoss == _mModel.current_value)
                {
                    _label2 = DatabaseModel.getInstance().dataAiBoss.gate_boss[i].name;
                }
            }
        }
        else if (EventID == 3)
        {
            string _saohientai = ScriptLocalization.Saohientai;
            _label1 = _saohientai;
        }
        else if (EventID == 4)
        {
            string _tranthanghientai = ScriptLocalization.Tranthanghientai;
            _label1 = _tranthanghientai;
        }
        else if (EventID == 5)
        {
            string _hanghientai = ScriptLocalization.Hanghientai;
            string _chuacohang = ScriptLocalization.Chuacohang;
            _label1 = _hanghientai;
            _label2 = _chuacohang;
            // Looks up the rank by current_value; a missing key keeps the
            // ScriptLocalization.Chuacohang fallback.
            if (DatabaseModel.getInstance().dataRank.ContainsKey(_mModel.current_value))
            {
                _label2 = DatabaseModel.getInstance().dataRank[_mModel.current_value].rankName;
            }
        }
        else if (isEventSuper)
        {
            string _tranthanghientai = ScriptLocalization.Tranthanghientai;
            _label1 = _tranthanghientai;
        }
        // Both texts are blanked when no label was chosen, so an id outside 1 to 10 shows neither
        // label nor value, even though _label2 still holds current_value.
        m_TxtCurrent1.text = string.IsNullOrEmpty(_label1) ? string.Empty : _label1;
        m_TxtCurrent2.text = string.IsNullOrEmpty(_label1) ? string.Empty : _label2;

        // Hidden first so a reused or re-measured cell does not keep a stale image.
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
            Canvas.ForceUpdateCanvases();
            Rect _rectContent = gameObject.GetComponent<RectTransform>().rect;
            return new Vector2(_rectContent.width, _rectContent.height);
        }
    }
}
