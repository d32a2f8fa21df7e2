/*
 * Owns the clan member list and keeps it in sync with the server. Start tells the pooled list how
 * to bind each MemberClanModel to an ItemMemberClan row, wiring the row tap to open the member
 * detail popup. When a CLAN_LIST_MEMBER reply arrives the shared clan member list in UserModel is
 * rebuilt and the pool is rebound. The member popup also finds this object by type and rebinds
 * poolMember after it changes ranks or removes members.
 */
using UnityEngine;
using com.proto;

public class MemberClanController : GameStateListener
{
    private const int TAB_MEMBER = 0;


    public VerticalPoolGroup poolMember;
    public Transform tabGroup;
    private int currTab;
    void Start()
    {
        // Rows are only bound while the member tab is selected; on any other tab a recycled cell
        // keeps its old contents.
        poolMember.howToUseCellData(delegate(GameObject go, object data)
        {
            if (currTab == TAB_MEMBER)
            {
                ItemMemberClan item = go.GetComponent<ItemMemberClan>();
                MemberClanModel info = (MemberClanModel)data;
                item.onclick = new CallFunc(ItemMemberClick, data);

                item.InitItem(info);
            }
        });

        // Both branches return prefab 0, so every row uses the same cell whatever type_member
        // holds.
        poolMember.howToUseCellPrefab(delegate(int index)
        {
            MemberClanModel data = (MemberClanModel)poolMember.getCellData(index);
            if (data.type_member == 0)
            {
                return poolMember.getCellPrefab(0);
            }
            else
                return poolMember.getCellPrefab(0);
        });
        TabOnclick(currTab);
    }
    void Update()
    {

    }


    /// <summary>
    /// Creates the member detail popup under the shared popup canvas and initializes it with the
    /// tapped member.
    /// </summary>
    public void ItemMemberClick(object data)
    {
        MemberClanModel info = (MemberClanModel)data;
        Object popup = Util.createPrefab("Prefabs/ClanScene/InfoMemberClan");
        GameObject go = (GameObject)Instantiate(popup);
        go.transform.parent = Util.CanvasPopupPanel;

        go.GetComponent<InfoMemberClanCommon>().Init(info);
    }
    /// <summary>
    /// Takes an object because tab buttons call it through CallFunc with their id; the tab whose id
    /// matches is highlighted and the rest are dimmed.
    /// </summary>
    public void TabOnclick(object id)
    {
        currTab = (int)id;

        for (int i = 0; i < tabGroup.childCount; i++)
        {

            TabButton tab = tabGroup.GetChild(i).GetComponent<TabButton>();
            if (tab.id == currTab)
            {
                tab.TabShowImage();

            }
            else
            {

                tab.TabHideImage(0);

            }
        }
    }
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if (eventId == K2MessageCodeDefine.CLAN_LIST_MEMBER)
        {

            // The stored member list is cleared first so the reply replaces it rather than adding
            // to it; each user is parsed into a MemberClanModel before being added.
            ProtoListUser res = K2Socket1.parse<ProtoListUser>(data);
            UserModel.getInstance().clan.listMemberClan.Clear();
            for (int i = 0; i < res.aUser.Count; i++)
            {
                UserModel.getInstance().clan.AddMember(UserModel.getInstance().clan.ParseInfoMember(res.aUser[i], true));
            }

            poolMember.setAdapter(UserModel.getInstance().clan.GetListMemberPool(),true);
        }

    }


}
