/*
 * Shows the boss-raid team rankings for this week and last week. TabOnClick highlights the chosen
 * tab and asks the server for that week's top list on map idMapFillter. Each EVENT_TOP_BOSS_DETAIL
 * reply becomes RankBossModel entries stored under the tab that is current when the reply arrives.
 * When a list has at least three entries, its last two go to the thisWeek and bestScore items and
 * the rest go to that tab's pool. Start must build both pools before a reply arrives; init opens
 * the this-week tab and slides the panel in.
 */
using System.Collections.Generic;
using com.proto;
using UnityEngine;
using System.Collections;

/// <summary>
/// One team's entry; teamCount is the size of lstUser, which is the reply's own user list rather
/// than a copy.
/// </summary>
public class RankBossModel
{
    public int id;
    public string nameHost;
    public int time;
    public int teamCount;
    public List<ProtoUser> lstUser = new List<ProtoUser>();
}

public class RankBoss : GameStateListener
{
    public RectTransform scrollRect;
    public RectTransform layoutRect;
    public GameObject content;


    /// <summary>
    /// Tab ids, compared with each TabButton's id and also sent as the week argument of GetTopBoss.
    /// </summary>
    private const int TAB_THIS_WEEK = 0;
    private const int TAB_LAST_WEEK = 1;

    public Transform tabGroup;

    /// <summary>
    /// thisWeek and bestScore are filled from the last two entries of any reply that has at least
    /// three.
    /// </summary>
    public ItemRankBossController thisWeek;

    public ItemRankBossController bestScore;

    /// <summary>
    /// Map id sent with every GetTopBoss request; it is 3 unless set in the Inspector.
    /// </summary>
    public int idMapFillter = 3;

    public int currTab = TAB_THIS_WEEK;

    int pendingTopBoss = 0;

    /// <summary>
    /// Every reply clears both lists, and only the current tab's list is refilled.
    /// </summary>
    List<RankBossModel> lstTopBossCurr = new List<RankBossModel>();
    List<RankBossModel> lstTopBossLast = new List<RankBossModel>();
    RankPool poolRank;
    RankPoolLastWeek poolRankLastWeek;
    public void init()
    {
        TabOnClick(TAB_THIS_WEEK);
        StartCoroutine(PopupShow());
    }

    /// <summary>
    /// Vertical list of 75-unit rows with 5 units of spacing; RankPoolLastWeek uses the same sizes
    /// and prefab.
    /// </summary>
    class RankPool : PoolingHorVer<RankBossModel>
    {
        public RankBoss controller;
        public override float GetItemSize()
        {
            return 75;
        }

        public override float GetSpacing()
        {
            return 5;
        }

        public override string GetPrefabName()
        {
            return "Prefabs/RoomScene/ItemRankBoss";
        }

        public override void SetItemData(GameObject go, RankBossModel data)
        {
            ItemRankBossController ie = go.GetComponent<ItemRankBossController>();
            // Rows get the entry's own id as their first argument, while the two header items get
            // 0 and 1.
            ie.initItem(data.id,data.nameHost,data.time,data.teamCount,data.lstUser);
        }
    }

    class RankPoolLastWeek : PoolingHorVer<RankBossModel>
    {
        public RankBoss controller;
        public override float GetItemSize()
        {
            return 75;
        }

        public override float GetSpacing()
        {
            return 5;
        }

        public override string GetPrefabName()
        {
            return "Prefabs/RoomScene/ItemRankBoss";
        }

        public override void SetItemData(GameObject go, RankBossModel data)
        {
            ItemRankBossController ie = go.GetComponent<ItemRankBossController>();
            ie.initItem(data.id, data.nameHost,data.time, data.teamCount, data.lstUser);
        }
    }

    // Use this for initialization
    void Start()
    {
        if (poolRank == null)
        {
            poolRank = new RankPool();
            // Both pools are built on the same scrollRect and layoutRect.
            poolRank.InitPool(scrollRect, layoutRect, poolRank.VERTICAL);
            poolRank.controller = this;
        }

        if (poolRankLastWeek == null)
        {
            poolRankLastWeek = new RankPoolLastWeek();
            poolRankLastWeek.InitPool(scrollRect, layoutRect, poolRankLastWeek.VERTICAL);
            poolRankLastWeek.controller = this;
        }
        
        for (int i = 0; i < tabGroup.childCount; i++)
        {
            TabButton tab = tabGroup.GetChild(i).GetComponent<TabButton>();
            tab.onClick = new CallFunc(TabOnClick, tab.id);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private IEnumerator PopupShow()
    {
        yield return new WaitForSeconds(0.001f);
        // Slides to the origin after a one-frame wait. PopupHide slides the panel down and hides
        // the object once the 0.5-second move ends, so init can show it again.
        Util.MoveGameObject(content, new Vector3(0, 0, 0), 0.5f, GoEaseType.BackEaseOut);
    }

    private IEnumerator PopupHide()
    {
        Util.MoveGameObject(content, new Vector3(0, -800, 0), 0.5f, GoEaseType.BackEaseIn);
        yield return new WaitForSeconds(0.5f);
        Util.hide(gameObject);
    }


    public void CloseClick()
    {
        StartCoroutine(PopupHide());
    }

    public void TabOnClick(object data)
    {
        currTab = (int)data;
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
        // The week argument is the tab id itself: 0 for this week and 1 for last week.
        if (currTab == TAB_THIS_WEEK || currTab == TAB_LAST_WEEK)
            pendingTopBoss++;
        if (currTab == TAB_THIS_WEEK)
            Game.GetInstance().session.GetTopBoss(TAB_THIS_WEEK, idMapFillter);
        else if (currTab == TAB_LAST_WEEK)
            Game.GetInstance().session.GetTopBoss(TAB_LAST_WEEK, idMapFillter);
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        if (eventId == k2gs.KEvent.EVENT_TOP_BOSS_DETAIL)
        {
            if (pendingTopBoss > 0 && --pendingTopBoss > 0)
                return;
            ProtoTopListBossDetail inf = parse<ProtoTopListBossDetail>(data);
            lstTopBossCurr.Clear();
            lstTopBossLast.Clear();
            // Every entry goes into the list of the tab that is current when the reply arrives;
            // replies to requests older than the latest one are skipped above.
            for (int i = 0; i < inf.aTop.Count; i++)
            {
                RankBossModel m = new RankBossModel();
                m.id = inf.aTop[i].id;
                m.nameHost = inf.aTop[i].hostName;
                m.time = inf.aTop[i].time;
                m.teamCount = inf.aTop[i].aUser.Count;
                m.lstUser = inf.aTop[i].aUser;
                if (currTab == TAB_THIS_WEEK)
                    lstTopBossCurr.Add(m);
                else
                    lstTopBossLast.Add(m);
            }
            if (currTab == TAB_THIS_WEEK)
            {
                // Example: entries [A, B, C, D, E] put E into thisWeek with id 0 and D into
                // bestScore with id 1, leaving [A, B, C] for the pool. With two or fewer entries
                // the header items keep their old data and every entry goes to the pool.
                if (lstTopBossCurr.Count >= 3)
                {
                    thisWeek.initItem(TAB_THIS_WEEK,
                                      lstTopBossCurr[lstTopBossCurr.Count - 1].nameHost,
                                      lstTopBossCurr[lstTopBossCurr.Count - 1].time,
                                      lstTopBossCurr[lstTopBossCurr.Count - 1].teamCount,
                                      lstTopBossCurr[lstTopBossCurr.Count - 1].lstUser);
                    lstTopBossCurr.RemoveAt(lstTopBossCurr.Count - 1);
                    Util.show(thisWeek.gameObject);

                    bestScore.initItem(TAB_THIS_WEEK + 1,
                                      lstTopBossCurr[lstTopBossCurr.Count - 1].nameHost,
                                      lstTopBossCurr[lstTopBossCurr.Count - 1].time,
                                      lstTopBossCurr[lstTopBossCurr.Count - 1].teamCount,
                                      lstTopBossCurr[lstTopBossCurr.Count - 1].lstUser);
                    lstTopBossCurr.RemoveAt(lstTopBossCurr.Count - 1);
                    Util.show(bestScore.gameObject);
                }

                poolRank.SetListData(lstTopBossCurr);
            }
            else
            {
                // Same split as the this-week branch, using the same two header items.
                if (lstTopBossLast.Count >= 3)
                {
                    thisWeek.initItem(TAB_THIS_WEEK,
                                      lstTopBossLast[lstTopBossLast.Count - 1].nameHost,
                                      lstTopBossLast[lstTopBossLast.Count - 1].time,
                                      lstTopBossLast[lstTopBossLast.Count - 1].teamCount,
                                      lstTopBossLast[lstTopBossLast.Count - 1].lstUser);
                    lstTopBossLast.RemoveAt(lstTopBossLast.Count - 1);
                    bestScore.initItem(TAB_THIS_WEEK + 1,
                                     lstTopBossLast[lstTopBossLast.Count - 1].nameHost,
                                     lstTopBossLast[lstTopBossLast.Count - 1].time,
                                     lstTopBossLast[lstTopBossLast.Count - 1].teamCount,
                                     lstTopBossLast[lstTopBossLast.Count - 1].lstUser);
                    lstTopBossLast.RemoveAt(lstTopBossLast.Count - 1);
                }

                poolRankLastWeek.SetListData(lstTopBossLast);
            }
        }
    }
}
