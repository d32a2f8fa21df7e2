/*
 * Base component for event list cells. fillData records the event id from the data, labelTime
 * formats a semicolon-separated time string, and getEventSprite picks an image by event id.
 * Subclasses override fillData and call the base first so EventID is set, then use EventID,
 * isEventSuper and getEventSprite to decide what to show. An owner registers a callback with
 * onEventReceiveCallback, and onEventReceive passes EventID back to it.
 */
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;

public class BaseEvent : MonoBehaviour {
    public delegate void BaseEventDelegate(int eventId);

    /// <summary>
    /// Set by onEventReceiveCallback and replaced on each new registration; while it is null,
    /// onEventReceive does nothing.
    /// </summary>
    protected BaseEventDelegate m_EventReceiveCB;

    private int m_EventID;

    public int EventID { get { return m_EventID; } }

    public virtual void onEventReceiveCallback(BaseEventDelegate func)
    {
        m_EventReceiveCB = func;
    }

    public virtual void fillData(object data)
    {
        // data must be castable to MEventModel; the subclass payloads passed here are also cast to
        // their own types after this call.
        this.m_EventID = ((MEventModel)data).eventId;
    }

    protected string labelTime(string val)
    {
        string result = string.Empty;
        // One part is shown as is, two parts become a range split over three lines around
        // ScriptLocalization.Den, and three or more become a bulleted list; e.g. "a;b;c" gives "#
        // a\n# b\n# c" with no trailing newline. An empty string splits into one empty part, so
        // the result is empty.
        string[] lst = val.Split(';');
        if (lst.Length == 1)
        {
            result = lst[0];
        }
        else if (lst.Length == 2)
        {
            string _den = ScriptLocalization.Den;
            result = lst[0] + "\n" + _den + "\n" + lst[1];
        }
        else if (lst.Length >= 3)
        {
            for (int i = 0; i < lst.Length; i++)
            {
                result += "# " + lst[i] + ((i != lst.Length - 1) ? "\n" : string.Empty);
            }
        }
        return result;
    }

    public virtual void onEventReceive()
    {
        if (m_EventReceiveCB != null)
        {
            m_EventReceiveCB(EventID);
        }
    }

    /// <summary>
    /// True for event ids 6 through 10 inclusive, the same range that getEventSprite maps to hero
    /// avatars.
    /// </summary>
    protected bool isEventSuper
    {
        get
        {
            int _eventStarID = 6;
            int _eventStarMax = 10;
            if (EventID >= _eventStarID && EventID <= _eventStarMax)
            {
                return true;
            }
            return false;
        }
    }
    protected struct EventSprite
    {
        public Sprite sprite;
        public Vector2 size;
    }
    protected EventSprite getEventSprite()
    {
        EventSprite _result;
        _result.sprite = null;
        // The default hero size works out to 157.5 by 237; the balloon branch overrides it with
        // about 245.3 by 218.7.
        _result.size = new Vector2(105f, 158f) * 1.5f;

        // Ids 6 to 10 map to dataHero[1] through dataHero[5], so EventID 8 uses dataHero[3]. Other
        // ids defined in EventEnum get the balloon image. Any other id keeps a null sprite, which
        // callers treat as having no image.
        if (EventID == 6)
        {
            _result.sprite = Util.createSpriteHero(DatabaseModel.getInstance().dataHero[1].avatarIdDef);
        }
        else if (EventID == 7)
        {
            _result.sprite = Util.createSpriteHero(DatabaseModel.getInstance().dataHero[2].avatarIdDef);
        }
        else if (EventID == 8)
        {
            _result.sprite = Util.createSpriteHero(DatabaseModel.getInstance().dataHero[3].avatarIdDef);
        }
        else if (EventID == 9)
        {
            _result.sprite = Util.createSpriteHero(DatabaseModel.getInstance().dataHero[4].avatarIdDef);
        }
        else if (EventID == 10)
        {
            _result.sprite = Util.createSpriteHero(DatabaseModel.getInstance().dataHero[5].avatarIdDef);
        }
        else if (Enum.IsDefined(typeof(EventEnum), EventID))
        {
            _result.sprite = Util.createSprite("Images/Event/event_balloon");
            _result.size = new Vector2(368f, 328f) / 1.5f;
        }

        return _result;
    }

    // Use this for initialization
    protected virtual void Start()
    {

    }

    // Update is called once per frame
    protected virtual void Update()
    {

    }
}
