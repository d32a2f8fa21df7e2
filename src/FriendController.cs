/*
 * The friends popup (kept and shown again by its openers). Tab 0 lists the friends, tab 1 the
 * friend requests; both come from UserModel.friendUser and are asked for again when the popup
 * opens or the tab is chosen (84 all friends, 95 requests). A friend row invites that friend to
 * the battle; a request row accepts the request; delete removes the friend (85) or refuses the request.
 * HideTab hides a tab (the room hides requests).
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendController : GameStateListener {
    public const int TAB_FRIEND = 0;
    public const int TAB_REQUEST = 1;

    [SerializeField] private Transform m_TabGroup;
    [SerializeField] private VerticalPoolGroup m_PoolFriend;

    private int m_CurrTab = TAB_FRIEND;

    public void Init() {
        for (int i = 0; i < m_TabGroup.childCount; i++) {
            TabButton tab = m_TabGroup.GetChild(i).GetComponent<TabButton>();
            tab.onClick = new CallFunc(TabOnClick, tab.id);
        }
        m_PoolFriend.howToUseCellData(delegate(GameObject go, object data) {
            FriendModel friend = (FriendModel)data;
            ItemFriendInvite item = go.GetComponent<ItemFriendInvite>();
            item.InitItem(friend);
            item.inviteClick = new CallFunc(delegate {
                Game.GetInstance().session.inviteFriendBattle(friend.idUser, friend.name);
            });
            item.addFriend = new CallFunc(delegate {
                Game.GetInstance().session.acceptFriend(friend.name, friend.idUser, 1);
            });
            item.deleteFriend = new CallFunc(delegate {
                if (friend.isFriend) {
                    Game.GetInstance().session.deleteFriend(friend.idUser);
                } else {
                    Game.GetInstance().session.acceptFriend(friend.name, friend.idUser, 0);
                }
            });
        });
        TabOnClick(TAB_FRIEND);
    }

    public void TabOnClick(object id) {
        m_CurrTab = (int)id;
        for (int i = 0; i < m_TabGroup.childCount; i++) {
            TabButton tab = m_TabGroup.GetChild(i).GetComponent<TabButton>();
            if (tab.id == m_CurrTab) {
                tab.TabShowImage();
            } else {
                tab.TabHideImage();
            }
        }
        showList();
        if (m_CurrTab == TAB_FRIEND) {
            Game.GetInstance().session.getAllFriend();
        } else {
            Game.GetInstance().session.getAllListRequestAddFriend();
        }
    }

    public void HideTab(int tab) {
        for (int i = 0; i < m_TabGroup.childCount; i++) {
            Transform child = m_TabGroup.GetChild(i);
            if (child.GetComponent<TabButton>().id == tab) {
                Util.hide(child.gameObject);
            }
        }
    }

    private void showList() {
        List<object> adapter = new List<object>();
        List<List<FriendModel>> lists = UserModel.getInstance().friendUser.lstFriends;
        if (m_CurrTab < lists.Count) {
            foreach (FriendModel friend in lists[m_CurrTab]) {
                adapter.Add(friend);
            }
        }
        m_PoolFriend.setAdapter(adapter, true);
    }

    public void CloseClick() {
        Util.hide(gameObject);
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 84 || eventId == 95 || eventId == 82) {
            showList();
        }
    }
}
