/*
 * Event popup with a left list of event tags and a right list holding the selected event's info
 * cell followed by its reward rows. Start requests the event list. The 103 message fills dictEvent
 * and selects an event. getData marks the focus and either requests that event's detail or reuses
 * cached rewards. The 109 message parses the detail into sorted rewards, and fillData pushes them
 * into the right pool. The 105 message shows received rewards and requests the detail again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using com.proto;
using UnityEngine;
using UnityEngine.UI;

public class PopupEvent : GameStateListener
{
    [SerializeField]
    private GameObject m_GoContent;
    [SerializeField]
    private VerticalPoolGroup m_PoolLeft;
    [SerializeField]
    private VerticalPoolGroup m_PoolRight;
    /// <summary>
    /// Hidden preview cells, filled only to measure content size for the right pool.
    /// </summary>
    [SerializeField]
    private ItemEventInfo m_PreItemEventInfo;
    [SerializeField]
    private EventDefault m_PreEventDefault;

    private Dictionary<int, MEventModel> dictEvent = new Dictionary<int, MEventModel>();

    /// <summary>
    /// Passed to the right pool's setAdapter. It is false only for the fill that follows a 105
    /// message and is reset to true after each fill.
    /// </summary>
    private bool m_ToFirst;
    /// <summary>
    /// True from the status request in Start until the 103 reply arrives; while it is set, any
    /// other processed message destroys the popup.
    /// </summary>
    private bool sendStatus = false;
    private int m_CurrentEventId;
    /// <summary>
    /// Start position of the content and the target of the close animation.
    /// </summary>
    private Vector2 v2_target = new Vector2(0, 640);

    /// <summary>
    /// Must be called before Start sends its request. An id missing from the 103 reply falls back
    /// to the first event.
    /// </summary>
    public void setEventIdFocus(int eventId)
    {
        this.m_CurrentEventId = eventId;
    }

    private void initPool()
    {
        // Tapping a tag selects that event with a 0.5 second scroll; tapping the tag already
        // selected does nothing, because getData skips it.
        m_PoolLeft.howToUseCellData(delegate (GameObject go, object data)
        {
            TagEvent script = go.GetComponent<TagEvent>();
            script.fillData(data);
            script.onClickCallback(delegate (int eventId)
            {
                getData(eventId, false, 0.5f);
            });
        });

        m_PoolRight.howToUseCellData(delegate (GameObject go, object data)
        {
            BaseEvent script = go.GetComponent<BaseEvent>();
            script.fillData(data);
            // A receive action in any right cell asks the session to receive that event.
            script.onEventReceiveCallback(delegate (int eventId)
            {
                Game.GetInstance().session.ReceiveEvent(eventId);
            });
        });

        // Info with id 0 uses prefab 0, info with an EventEnum id uses prefab 1, other info uses
        // prefab 3, and rewards use prefab 2; any other data gets null.
        m_PoolRight.howToUseCellPrefab(delegate (int index)
        {
            object data = m_PoolRight.getCellData(index);
            int eventId = ((MEventModel)data).eventId;
            if (data is MEventModel.MEventInfo)
            {
                if (eventId == 0)
                {
                    return m_PoolRight.getCellPrefab(0);
                }
                else if (Enum.IsDefined(typeof(EventEnum), eventId))
                {
                    return m_PoolRight.getCellPrefab(1);
                }
                else
                {
                    return m_PoolRight.getCellPrefab(3);
                }
            }
            else if (data is MEventModel.MEventReward)
            {
                return m_PoolRight.getCellPrefab(2);
            }
            return null;
        });

        // Mirrors the prefab branches. Id 0 info and rewards have fixed sizes; other info cells
        // are measured by filling the matching hidden preview and reading its contentSize.
        m_PoolRight.howToUseCellSize(delegate (int index)
        {
            object data = m_PoolRight.getCellData(index);
            int eventId = ((MEventModel)data).eventId;
            if (data is MEventModel.MEventInfo)
            {
                if (eventId == 0)
                {
                    return new Vector2(670, 340);
                }
                else if (Enum.IsDefined(typeof(EventEnum), eventId))
                {
                    m_PreItemEventInfo.fillData(data);
                    return m_PreItemEventInfo.contentSize;
                }
                else
                {
                    m_PreEventDefault.fillData(data);
                    return m_PreEventDefault.contentSize;

                }
            }
            else if (data is MEventModel.MEventReward)
            {
                return new Vector2(670, 160);
            }
            return Vector2.zero;
        });
    }

    private void getData(int eventId, bool force = false, float duration = 0.02f)
    {
        // Unless forced, selecting the current event again does nothing.
        if (!force)
        {
            if (eventId == this.m_CurrentEventId)
            {
                return;
            }
        }
        this.m_CurrentEventId = eventId;

        List<object> lstData = new List<object>();
        int index = -1;
        // Rebuilds the whole tag list so every row's isFocus matches the new selection. ElementAt
        // on Keys and on Values gives the key and value at the same position.
        for (int i = 0; i < dictEvent.Count; i++)
        {
            int key = dictEvent.Keys.ElementAt(i);
            MEventModel row = dictEvent.Values.ElementAt(i);

            if (key == eventId)
            {
                row.isFocus = true;
                row.hasNotify = false;

                // With no cache time left, the right list is emptied and fresh detail is requested
                // from the session; otherwise the rewards cached from the last 109 message are
                // shown.
                if (row.timeDelay <= 0)
                {
                    m_PoolRight.setAdapter(new List<object>(), true);
                    Game.GetInstance().mNetController.showLoadingNow();
                    Game.GetInstance().session.GetEventStatusDetail(eventId);
                }
                else
                {
                    fillData(eventId);
                }
                index = i;
            }
            else
            {
                row.isFocus = false;
            }
            lstData.Add(row);
        }

        m_PoolLeft.setAdapter(lstData, false);

        // index stays -1 when eventId is not in dictEvent, so the tags are rebuilt with none
        // focused and no scroll happens.
        if (index != -1)
        {
            m_PoolLeft.scrollTo(index, duration, true);
        }
    }

    private void fillData(int eventId)
    {
        if (dictEvent.ContainsKey(eventId))
        {
            MEventModel _mModel = dictEvent[eventId];
            List<object> lst = new List<object>();
            // The info cell always comes first, followed by the rewards in the order the 109
            // handler sorted them.
            lst.Add(_mModel.eventInfo);
            for (int i = 0; i < _mModel.lstEventReward.Count; i++)
            {
                lst.Add(_mModel.lstEventReward[i]);
            }
            m_PoolRight.setAdapter(lst, m_ToFirst);
            m_ToFirst = true;
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        // Each record is four numbers (event id, current value, notify flag where 1 means set,
        // image id) and three strings (name, description, time), read in step. For example, the
        // second event uses aNumber[4..7] and aString[3..5].
        if (eventId == 103)
        {
            sendStatus = false;
            StartCoroutine(Util.PopupMove(m_GoContent, new Vector3(0, -7), true, null, 0.5f));

            CommonVector vec = K2Socket1.parse<CommonVector>(data);
            int index = 0;
            Debug.Log(">>>>>>" + vec.aString.Count);
            for (int i = 0; i < vec.aNumber.Count; i += 4)
            {
                MEventModel _mModel = new MEventModel();
                _mModel.eventInfo = new MEventModel.MEventInfo();
                _mModel.lstEventReward = new List<MEventModel.MEventReward>();
                _mModel.eventId = (int)vec.aNumber[i];
                _mModel.hasNotify = (vec.aNumber[i + 2] == 1);
                _mModel.imgId = (int)vec.aNumber[i + 3];

                _mModel.eventInfo.eventId = _mModel.eventId;
                _mModel.eventInfo.current_value = (int)vec.aNumber[i + 1];
                _mModel.eventInfo.name = vec.aString[index++];
                Debug.Log(">>>>>>" + _mModel.eventInfo.name);
                _mModel.eventInfo.desc = vec.aString[index++];
                _mModel.eventInfo.time = vec.aString[index++];

                // Entries are replaced or added but never removed, so events from earlier replies
                // stay listed.
                if (dictEvent.ContainsKey(_mModel.eventId))
                {
                    dictEvent[_mModel.eventId] = _mModel;
                }
                else
                {
                    dictEvent.Add(_mModel.eventId, _mModel);
                }
            }
            // Keeps the previous focus if that event is still present, otherwise selects the first
            // key. The forced getData bypasses the same-id check.
            if (dictEvent.Count > 0)
            {
                if (dictEvent.ContainsKey(m_CurrentEventId))
                {
                    getData(m_CurrentEventId, true);
                }
                else
                {
                    getData(dictEvent.Keys.First(), true);
                }
            }
            else
            {
                string _hientaikhongcosukienao = ScriptLocalization.Hientaikhongcosukiennao;
                Util.ShowToast(_hientaikhongcosukienao, 2f);
            }
        }
        else if (eventId == 109)
        {
            CommonVector vec = K2Socket1.parse<CommonVector>(data);
            int eventid = (int)vec.aNumber[0];
            // After the leading id is removed, the numbers form segments each ending in -2. Each
            // segment is a status followed by reward numbers, and its titleRequire comes from
            // aString at the segment's index.
            vec.aNumber.RemoveAt(0);

            if (!dictEvent.ContainsKey(eventid))
            {
                string _loidulieuthulaisau = ScriptLocalization.Loidulieuthulaisau;
                Util.ShowToast(_loidulieuthulaisau, 2f);
                return;
            }


            // Starts the cache window during which getData reuses these rewards instead of
            // requesting them again.
            dictEvent[eventid].timeDelay = MEventModel.TIME_DELAY;
            dictEvent[eventid].lstEventReward.Clear();
            List<MEventModel.MEventReward> _lstStt1 = new List<MEventModel.MEventReward>();
            List<MEventModel.MEventReward> _lstStt2 = new List<MEventModel.MEventReward>();
            List<MEventModel.MEventReward> _lstStt3 = new List<MEventModel.MEventReward>();

            List<int> _lstIndex = new List<int>();
            for (int i = 0; i < vec.aNumber.Count; i++)
            {
                if (vec.aNumber[i] == -2)
                {
                    _lstIndex.Add(i);
                }
            }
            // Trace: [1, 5, 7, -2, 2, 9, -2] has separators at 3 and 6. The first reward gets
            // status 1 and numbers [5, 7]; _index then skips the separator to 4, and the second
            // reward gets status 2 and [9].
            int _index = 0;
            for (int i = 0; i < _lstIndex.Count; i++)
            {
                MEventModel.MEventReward mModel = new MEventModel.MEventReward();
                int _countPlus = 0;
                List<long> _lstPlus = new List<long>();
                mModel.eventId = eventid;
                while (_index < _lstIndex[i])
                {
                    if (_countPlus < 1)
                    {
                        mModel.status = (int)vec.aNumber[_index++];
                        mModel.titleRequire = vec.aString[i];
                        _countPlus++;
                    }
                    else
                    {
                        _lstPlus.Add(vec.aNumber[_index++]);
                    }
                }
                _index++;
                mModel.lstReward = RewardModel.parseListReward(_lstPlus, true);
                // Rewards are ordered claimable first, then not claimable, then already received;
                // any other status is dropped.
                if (mModel.status == MEventModel.STT_CAN_RECEIVE)
                {
                    _lstStt2.Add(mModel);
                }
                else if (mModel.status == MEventModel.STT_NO_REVEIVE)
                {
                    _lstStt1.Add(mModel);
                }
                else if (mModel.status == MEventModel.STT_RECEIVED)
                {
                    _lstStt3.Add(mModel);
                }
            }

            dictEvent[eventid].lstEventReward.AddRange(_lstStt2);
            dictEvent[eventid].lstEventReward.AddRange(_lstStt1);
            dictEvent[eventid].lstEventReward.AddRange(_lstStt3);

            // Refreshes the right list only if this event is still the one being viewed.
            if (eventid == m_CurrentEventId)
            {
                fillData(eventid);
            }
        }
        else if (eventId == 105)
        {
            CommonVector vec = K2Socket1.parse<CommonVector>(data);
            int eventid = (int)vec.aNumber[0];
            vec.aNumber.RemoveAt(0);

            // The numbers left after the id go to the reward popup. The detail is requested again
            // so claim states update, and the next fill passes false.
            m_ToFirst = false;
            Game.GetInstance().mNetController.showLoadingNow();
            Game.GetInstance().session.GetEventStatusDetail(eventid); 
            PopupGift.ShowPopupReward(vec.aNumber, false, false);
        }

        // Runs after every message, including message types not handled above.
        if (sendStatus)
        {
            Destroy(gameObject);
        }
    }

    public void onClose()
    {
        StartCoroutine(Util.PopupMove(m_GoContent, v2_target, false, new CallFunc(() =>
        {
            Destroy(gameObject);
        }), 0.5f));
    }

    /// <summary>
    /// With the default of -1, the first event is selected unless an event with that id arrives.
    /// </summary>
    public static void showYourSelf(int eventIdFocus = -1)
    {
        GameObject _go = Instantiate(Util.createPrefab("Prefabs/Event/PopupEvent")) as GameObject;
        _go.transform.SetParent(Util.CanvasPopupPanel);
        _go.GetComponent<PopupEvent>().setEventIdFocus(eventIdFocus);
        UserModel.getInstance().mNotify.SetStatusNotify(2, false);
    }

    // Use this for initialization
    void Start()
    {
        // If no data can be received, the popup destroys itself. The content starts at v2_target,
        // and the 103 handler animates it into place.
        dictEvent.Clear();
        m_ToFirst = true;
        initPool();

        Game.GetInstance().mNetController.showLoadingNow();
        Game.GetInstance().mNetController.onCannotReceiveDataCallback(delegate ()
        {
            Destroy(gameObject);
        });
        Game.GetInstance().session.GetEventStatus();
        this.sendStatus = true;
        m_GoContent.GetComponent<RectTransform>().anchoredPosition = v2_target;
    }

    // Update is called once per frame
    void Update()
    {
        // Counts each event's cache window down by frame time, clamping it at zero so getData
        // treats an expired window as 0.
        foreach (KeyValuePair<int, MEventModel> row in dictEvent)
        {
            if (row.Value.timeDelay > 0)
            {
                row.Value.timeDelay -= Time.deltaTime;
                if (row.Value.timeDelay <= 0)
                {
                    row.Value.timeDelay = 0;
                }
            }
        }
    }
}
