/*
 * The arena (GroupItemActionController loads it from the activities): the player's own slot, the search for the
 * opponent of the knock-out (PanelArenaSearch), the knock-out bracket (PopupHistoryArena) and the way out. Joining
 * (236) happens on entering; leaving (245) on the way out.
 */
using com.proto;
using UnityEngine;

public class ArenaScene : GameStateListener
{
    public SlotRoomController slotMe;
    public PopupHistoryArena popupHistory;

    void Start()
    {
        slotMe.initArenaMe();
        popupHistory.close();
        Game.GetInstance().session.ArenaJoin();
    }

    public void SearchClick()
    {
        if (FindObjectOfType<PanelArenaSearch>() == null)
        {
            Game.GetInstance().session.ArenaSearchBattle();
        }
    }

    public void HistoryClick()
    {
        Game.GetInstance().session.ArenaListNockOut();
    }

    public void close()
    {
        Game.GetInstance().session.ArenaOut();
        loadScene("ActionScene");
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == BemConstants.ARENA_SEARCH_BATTLE)
        {
            UserModel.getInstance().statusSearching = true;
            PanelArenaSearch.ShowPopup();
        }
        else if (eventId == BemConstants.ARENA_LIST_USER_KONOCK_OUT)
        {
            popupHistory.gameObject.SetActive(true);
            popupHistory.initData(parse<ProtoListUser>(data));
        }
    }
}
