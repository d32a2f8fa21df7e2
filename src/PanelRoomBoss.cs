/*
 * Extends the room screen for boss play. Tabs in tabGroup switch map modes, and mode m shows
 * listMapBoss[m - 1]. A tab switch builds that controller's items and shows its stored award
 * status. It asks the session for fresh status instead when none is stored, the per-mode cache
 * entry has expired or needUpdate is set. The replies, events 140 and 45, store boss awards, gate
 * stars and gate counts in the current mode's ModeBossStatus and refresh the visible controller.
 * The friend button and its label follow mSupportBoss.supportStatus.
 */
using System.Collections.Generic;
using com.proto;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
public class PanelRoomBoss : PanelRoom
{

    public Transform tabGroup;
    public GameObject popupLstGateBoss;
    int mapCurr = -1;

    public MapBossController[] listMapBoss;
    public Image bgr_map_boss;

    public Text labelFriend;

    /// <summary>
    /// Status 2 offers a support purchase at feeBuySupport and status 1 a time skip at
    /// feeSkipTimeSupport. Each shows its price in red and calls buySupport once the player
    /// confirms. Any other status opens the base invite list.
    /// </summary>
    public override void FriendClick()
    {
        if(UserModel.getInstance().mSupportBoss.supportStatus == 2)
        {
            //buy support
            string content = ScriptLocalization.BanhetluotBanmuonmuathem;
            string content2 = ScriptLocalization.Kimcuongkhong;

            Util.ShowConfirm(content + Util.StringColor("" + UserModel.getInstance().mSupportBoss.feeBuySupport, "red") + content2, new CallFunc(
                delegate ()
                {
                Game.GetInstance().session.buySupport();
                }
                ),null,"Đồng ý","Hủy");
        }
        else if(UserModel.getInstance().mSupportBoss.supportStatus == 1)
        {
            //skip time
            string content = ScriptLocalization.Banmuonmualuot;
            string content2 = ScriptLocalization.Kimcuongkhong;

            Util.ShowConfirm(content + Util.StringColor("" + UserModel.getInstance().mSupportBoss.feeSkipTimeSupport, "red") + content2, new CallFunc(
                delegate () {
                Game.GetInstance().session.buySupport();
                }
                ), null, "Đồng ý", "Hủy");
        }
        else {
            base.FriendClick();
        }
    }

    /// <summary>
    /// Stores the chosen map id on the room model and shows the gate list popup for it. The popup
    /// is created on first use and reused after that.
    /// </summary>
    public void BossPlay(object obj)
    {
        int mapId = (int)obj;

        bool allReady = true;
        for (int i = 0; i < lstUser.Count; i++)
        {
            if (!slot[i].GetComponent<SlotRoomController>().readyPlay)
            {
                allReady = false;
                break;
            }

        }

        UserModel.getInstance().roomModel.currMapBossId = mapId;
        if (popupLstGateBoss == null)
        {

            Object popupGateBoss = Util.createPrefab("Prefabs/RoomScene/PopupGateBoss");
            GameObject popupGateBossPopup = Object.Instantiate(popupGateBoss) as GameObject;
            popupGateBossPopup.transform.SetParent(Util.CanvasPopupPanel);
            popupLstGateBoss = popupGateBossPopup;
            popupLstGateBoss.GetComponent<ChoseGateController>().InitListGate(mapId);
        }
        else
        {
            Util.show(popupLstGateBoss);
            popupLstGateBoss.GetComponent<ChoseGateController>().InitListGate(mapId);
        }
    }

    public void MapTypeClick(object id)
    {
        Debug.Log("map type click " + id);
        // The mode must lie between 1 and listMapBoss.Length, since it is used below as an index
        // plus one.
        UserModel.getInstance().mMapBossStatus.currentMode = (int)id;

        // Only the two known modes change the background; any other value keeps the current
        // sprite.
        if (UserModel.getInstance().mMapBossStatus.currentMode == MapBossController.MAP_NORMAL)
        {
            bgr_map_boss.sprite = Util.createSprite("Images/RoomScene/bgr_xephang");
        }
        else if(UserModel.getInstance().mMapBossStatus.currentMode == MapBossController.MAP_SUPER)
        {
            bgr_map_boss.sprite = Util.createSprite("Images/RoomScene/bgr_boss_super");
        }

        foreach (Transform child in tabGroup)
        {

            TabButton item = child.GetComponent<TabButton>();
            // The tab whose id equals the mode is highlighted and all others are dimmed.
            if (item.id == UserModel.getInstance().mMapBossStatus.currentMode)
            {
                item.TabShowAlpha();
            }
            else
            {
                item.TabHideAlpha();
            }

        }



        for (int i = 0; i < listMapBoss.Length; i++)
        {
            if (i == UserModel.getInstance().mMapBossStatus.currentMode - 1)
            {
                Util.show(listMapBoss[i].gameObject);
            }
            else
            {
                Util.hide(listMapBoss[i].gameObject);
                
            }
        }
        // initData builds items only once, so returning to a tab does not duplicate them.
        listMapBoss[UserModel.getInstance().mMapBossStatus.currentMode - 1].initData();
        // No status stored for this mode yet, so it is requested; the reply handler stores it and
        // calls updateStatus.
        if (!UserModel.getInstance().mMapBossStatus.lstMode.ContainsKey(UserModel.getInstance().mMapBossStatus.currentMode))
        {
            Game.GetInstance().session.MapBossAwardStatus(UserModel.getInstance().mMapBossStatus.currentMode);
        }
        else
        {
            ModeBossStatus status = UserModel.getInstance().mMapBossStatus.lstMode[UserModel.getInstance().mMapBossStatus.currentMode];
            // The negated mode is the cache key, matching setDataCache in ProcessKEvent; an
            // expired entry forces a new request.
            if (UserModel.getInstance().ExpiredTimeCache(-UserModel.getInstance().mMapBossStatus.currentMode))
            {
                status.needUpdate = true;
            }
            if (status.needUpdate)
            {
                Game.GetInstance().session.MapBossAwardStatus(UserModel.getInstance().mMapBossStatus.currentMode);
            }
            else
            {
                listMapBoss[UserModel.getInstance().mMapBossStatus.currentMode - 1].updateStatus();
            }

        }

        Debug.Log("end map type click " + id);
    }

    public override void SetupUI()
    {

        // The base call sets the equip button. Each tab's click is then wired to MapTypeClick with
        // its id, and the saved mode opens at once.
        base.SetupUI();
        Debug.Log("set Ui");
        if (tabGroup)
        {
            foreach (Transform child in tabGroup)
            {

                TabButton item = child.GetComponent<TabButton>();
                item.onClick = new CallFunc(MapTypeClick, item.id);
            }
            Debug.Log("currentMode>>>"+ UserModel.getInstance().mMapBossStatus.currentMode);
            MapTypeClick(UserModel.getInstance().mMapBossStatus.currentMode);
        }
        Debug.Log("end Ui");

    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
        if(UserModel.getInstance().mSupportBoss.supportStatus == 1)//chua co hoi ho
        {
            // While a countdown remains, the time passed since its timeNow is subtracted and
            // clamped at zero. The label then shows the rest as hh/mm/ss.
            if(UserModel.getInstance().mSupportBoss.timeRefresh>0)
            {
                long timePass = Timer.calculatingTimePass(UserModel.getInstance().mSupportBoss.timeRefresh.timeNow);
                if(timePass > 0)
                {
                    UserModel.getInstance().mSupportBoss.timeRefresh -= timePass;
                    if (UserModel.getInstance().mSupportBoss.timeRefresh <= 0)
                    {
                        UserModel.getInstance().mSupportBoss.timeRefresh = 0;
                    }
                    string content = ScriptLocalization.Moibanbesau;
                    labelFriend.text = content +"\n"+ Timer.calculatingTimeDisplay(UserModel.getInstance().mSupportBoss.timeRefresh.time, "hh/mm/ss");
                }
            }
        }
        else if(UserModel.getInstance().mSupportBoss.supportStatus == 0)
        {
            // Statuses 0 and 2 show fixed labels, which are rewritten every frame.
            string content = ScriptLocalization.Moibanbe;
            labelFriend.text = content;
        }
        else if(UserModel.getInstance().mSupportBoss.supportStatus == 2)
        {
            string content = ScriptLocalization.Muathem;
            labelFriend.text = content;
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        Debug.Log(eventId);
        // Renews the cache entry for the current mode, then copies aNumber into lstBossStatus by
        // index. For example, [0, 2, 1] gives bosses 0, 1 and 2 the values 0, 2 and 1, adding keys
        // where needed.
        if (eventId == 140)
        {
            UserModel.getInstance().setDataCache(-UserModel.getInstance().mMapBossStatus.currentMode,
                15, null);
            CommonVector obj = K2Socket1.parse<CommonVector>(data);
            int mode = UserModel.getInstance().mMapBossStatus.currentMode;
            ModeBossStatus status;
            if (!UserModel.getInstance().mMapBossStatus.lstMode.ContainsKey(mode))
            {
                status = new ModeBossStatus();
                UserModel.getInstance().mMapBossStatus.lstMode.Add(mode,status);
            }
            // Read back from the dictionary so the new-entry and existing-entry paths both end
            // with the stored instance.
            status = UserModel.getInstance().mMapBossStatus.lstMode[mode];
            for (int i = 0; i < obj.aNumber.Count; i++)
            {
                if (!status.lstBossStatus.ContainsKey(i))
                {
                    status.lstBossStatus.Add(i, (int)obj.aNumber[i]);
                }
                else
                {
                    status.lstBossStatus[i] = (int)obj.aNumber[i];
                }
            }
            listMapBoss[mode - 1].updateStatus();
        }
        else if (eventId == 45)
        {
            // Stars are stored under 1-based gate keys. Normal mode reads only the stars from the
            // first vector; other modes also read gate counts from the second.
            int mode = UserModel.getInstance().mMapBossStatus.currentMode;
            
            int currentMap = 0;
            ModeBossStatus status;
            if (!UserModel.getInstance().mMapBossStatus.lstMode.ContainsKey(mode))
            {
                status = new ModeBossStatus();
                status.currentMap = currentMap;
                UserModel.getInstance().mMapBossStatus.lstMode.Add(mode, status);
            }
            else
            {
                status = UserModel.getInstance().mMapBossStatus.lstMode[mode];
                
            }
            // Cleared so MapTypeClick reuses this data without a new request until the cache entry
            // expires.
            status.needUpdate = false;

            if (UserModel.getInstance().mMapBossStatus.currentMode == MapBossController.MAP_NORMAL)
            {
                ListCommonVector obj1 = K2Socket1.parse<ListCommonVector>(data);

                int cnt = 1;
                for (int i = 0; i < obj1.aVector[0].aNumber.Count; i++)
                {
                    int star = (int)obj1.aVector[0].aNumber[i];
                    if (status.lstGateStar.ContainsKey(cnt))
                    {
                        status.lstGateStar[cnt] = star;
                    }
                    else
                    {
                        status.lstGateStar.Add(cnt, star);
                    }
                        currentMap = cnt;

                    cnt++;
                }

            }
            else
            {
                ListCommonVector objList = K2Socket1.parse<ListCommonVector>(data);
                CommonVector objStar = objList.aVector[0];

                for (int i = 0; i < objStar.aNumber.Count; i++)
                {
                    int cnt = i + 1;
                    int star = (int)objStar.aNumber[i];
                    if (status.lstGateStar.ContainsKey(cnt))
                    {
                        status.lstGateStar[cnt] = star;
                    }
                    else
                    {
                        status.lstGateStar.Add(cnt, star);
                    }
                        currentMap = cnt;
                }

                CommonVector objCount = objList.aVector[1];

                for (int i = 0; i < objCount.aNumber.Count; i++)
                {
                    int cnt = i + 1;
                    int count = (int)objCount.aNumber[i];
                    if (status.lstGateCount.ContainsKey(cnt))
                    {
                        status.lstGateCount[cnt] = count;
                    }
                    else
                    {
                        status.lstGateCount.Add(cnt, count);
                    }
                }

            }
            // One past the last gate listed, so three gates give currentMap 4 and an empty list
            // gives 1.
            currentMap++; 
            UserModel.getInstance().mMapBossStatus.lstMode[mode].currentMap = currentMap;

            listMapBoss[mode - 1].updateStatus();
        }
        else if (eventId == 141 || eventId == 44)
        {
            CommonVector obj = K2Socket1.parse<CommonVector>(data);
            // The reward list is parsed from aNumber and shown in a gift popup.
            List<RewardModel> lstReward = RewardModel.parseListReward(obj.aNumber,false);
            PopupGift.ShowPopupReward(lstReward, false);
        }
        else if(eventId == 400)
        {
            CommonVector obj = K2Socket1.parse<CommonVector>(data);
            // Applies the new gem total and sets support status to 0, so Update shows the default
            // invite label.
            UserModel.getInstance().SetGem(obj.aNumber[0]);
            UserModel.getInstance().mSupportBoss.supportStatus = 0;

        }
        // This is a separate check from the chain above, so event 44 both shows its rewards and
        // triggers a status request.
        if (eventId == 44 || eventId == 71)
        {
            // a sweep or a bought refresh changed the gate's fights: the gate status again
            Game.GetInstance().session.MapBossAwardStatus(UserModel.getInstance().mMapBossStatus.currentMode);
        }
    }
}
