/*
 * Shows a list of past matches. init creates one CellLog per endgame record under the vertical
 * group. Start requests the friend list when it is empty or marked stale, then animates the bounds
 * in. close slides them down and destroys the popup. Event 88 marks the friend list stale, so the
 * next opening fetches it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupLogs : GameStateListener
{
    [SerializeField]
    Transform                         m_Bounds;
    [SerializeField]
    Transform                         m_vGroupTrans;

    public PopupLogs()
    {
    }

    public void init(List<com.proto.ProtoEndgame> lstProto)
    {
        // An empty list adds no cells. The prefab is loaded again for each record.
        foreach (var each in lstProto)
        {
            GameObject go = Instantiate(Util.createPrefab("Prefabs/Common/CellLog")) as GameObject;
            go.transform.SetParent(m_vGroupTrans);
            go.transform.localScale = Vector3.one;
            go.GetComponent<CellLog>().fillData(each);
        }
    }

    public void close()
    {
        StartCoroutine(PopupHide());
    }

    IEnumerator PopupHide()
    {
        // The popup is destroyed in the move's completion callback. The coroutine itself ends
        // after one frame.
        Util.MoveGameObject(m_Bounds.gameObject, new Vector3(0, -640, 0), 0.3f, GoEaseType.BackIn, new CallFunc (() => { Destroy(this.gameObject); }));
        yield return null;
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == 88)
        {
            // The flag is only set here. The actual refresh happens in Start the next time a
            // PopupLogs opens.
            UserModel.getInstance().needUpdateFriend = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (UserModel.getInstance().friendUser.lstFriends.Count == 0 || UserModel.getInstance().needUpdateFriend)
        {
            Game.GetInstance().session.getAllFriend();
        }
        StartCoroutine(Util.PopupShowAnim(this.m_Bounds.gameObject, Vector3.zero, 0.02f, 0.3f, GoEaseType.BackOut));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
