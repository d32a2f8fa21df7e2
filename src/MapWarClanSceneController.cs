/*
 * Runs the clan-war map scene. On start it marks the play type and builds the map for the stored
 * mode; each frame it counts the shared war timer down, and tab clicks swap between the super and
 * normal maps behind a loading animation. Server replies fill the gate items on the map. A gate
 * click requests a preview whose three replies (rewards, top clans, top persons) are gathered
 * before one gate info popup is filled. The flags changeMap and loadingGate block new map switches
 * or gate clicks while one is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapWarClanSceneController : GameStateListener
{
    public const int MAP_SUPER = 1;
    public const int MAP_NORMAL = 2;
    /// <summary>
    /// The instantiated map prefab; its children are the gate items that event 219 fills, in order.
    /// </summary>
    GameObject big_map_panel;
    public ScrollRect map_panel;
    public GameObject[] tab_changes;
    public Text timeWar_txt;
    public Animator aniLoadingMap;
    private GameObject popupInfoGate;
    private int currIdRoom;
    private string currNameTopClan;
    private string currNameGate;
    private string msgChangeGate;
    private List<RewardModel> lstReward = new List<RewardModel>();
    private List<RewardModel> lstRewardVIP = new List<RewardModel>();
    private com.proto.ListCommonVector lstCommTopClan = new com.proto.ListCommonVector();
    private com.proto.ListCommonVector lstCommTopPerson = new com.proto.ListCommonVector();

    //Popup
    private GameObject statisticalPopup;
    private GameObject rankPopup;

    /// <summary>
    /// True until the first ChangeMode call, which builds the map at once without the loading
    /// animation.
    /// </summary>
    private bool firstTimes = true;
    private bool changeMap;
    /// <summary>
    /// Counts preview replies; the popup is shown when the count reaches 3.
    /// </summary>
    private int loadedData;
    /// <summary>
    /// Set by a gate click and cleared only when all three preview replies have arrived, so further
    /// clicks are ignored in the meantime.
    /// </summary>
    private bool loadingGate;
    void Start()
    {
        // Set here and reset to -1 by BackClick when leaving the scene.
        UserModel.getInstance().roomModel.currTypePlay = RoomModel.WAR_CLAN;
        ChangeMode(UserModel.getInstance().warClan.currModeWarClan);
    }

    void Update()
    {
        if (UserModel.getInstance().warClan.timeWarClan > 0)
        {
            // Subtracts the time passed since the stored timestamp from the shared countdown, and
            // redraws the countdown only when some time has passed.
            long timeSub = Timer.calculatingTimePass(UserModel.getInstance().warClan.timeWarClan.timeNow);
            if (timeSub > 0)
            {
                UserModel.getInstance().warClan.timeWarClan -= timeSub;
                timeWar_txt.text = Timer.calculatingTimeDisplay(UserModel.getInstance().warClan.timeWarClan.time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
            }
        }
    }

    public void ItemMapClick(int idMap, string nameClan, string nameGate)
    {
        // Drops clicks while an earlier preview is still waiting for its replies.
        if (loadingGate)
        {
            return;
        }
        loadingGate = true;
        currIdRoom = idMap;
        currNameTopClan = nameClan;
        currNameGate = nameGate;
        Game.GetInstance().session.RoomPreviewWarClan(currIdRoom);
    }
    public void ChatClick()
    {
        PopupChat.showYourSelf(MessageType.Group, false);
    }
    public void BackClick()
    {
        // Undoes the play type set in Start before the scene changes.
        UserModel.getInstance().roomModel.currTypePlay = -1;
        loadScene("ActionScene");
    }
    public void StatisticalClick()
    {
        // The popup is built once from its prefab and then reused; initPopup runs on both paths,
        // so it refreshes each time it opens.
        if (statisticalPopup == null)
        {
            GameObject pre = Util.createPrefab("Prefabs/WarClanScene/PopupStatisticalWarClan") as GameObject;
            statisticalPopup = (GameObject) Instantiate(pre);
            statisticalPopup.transform.SetParent(Util.CanvasPopupPanel);

            statisticalPopup.GetComponent<PopupStatisticalWarClanController>().initPopup();
        }
        else
        {
            Util.show(statisticalPopup);
            statisticalPopup.GetComponent<PopupStatisticalWarClanController>().initPopup();
        }
    }
    public void RankClick()
    {
        if (rankPopup == null)
        {
            GameObject pre = Util.createPrefab("Prefabs/WarClanScene/PopupRankPlayerWarClan") as GameObject;
            rankPopup = (GameObject)Instantiate(pre);
            rankPopup.transform.SetParent(Util.CanvasPopupPanel);

            rankPopup.GetComponent<PopupRankWarClanController>().initPopup();
        }
        else
        {
            Util.show(rankPopup);
            rankPopup.GetComponent<PopupRankWarClanController>().initPopup();
        }
    }

    public void ChangeMode(int mode)
    {
        // Ignored while a switch animation runs; endChangeMap clears changeMap about 1.5 seconds
        // later.
        if (changeMap)
        {
            return;
        }
        UserModel.getInstance().warClan.currModeWarClan = mode;
        // Hides the tab of the chosen mode and shows the others; for example, mode 2 hides
        // tab_changes[1] and shows the rest.
        for(int i=0;i<tab_changes.Length;i++)
        {
            if(i == mode-1)
            {
                Util.hide(tab_changes[i]);
            }
            else
            {
                Util.show(tab_changes[i]);
            }
            
        }
        // Later calls animate the switch; the first call, from Start, builds the map directly.
        if (!firstTimes)
        {
            changeMap = true;
            Util.show(aniLoadingMap.gameObject);
            aniLoadingMap.Play("Start");
            StartCoroutine(changingMap());
        }
        else
        {
            Object pre = null;
            if (UserModel.getInstance().warClan.currModeWarClan == MAP_SUPER)
            {
                pre = Util.createPrefab("Prefabs/WarClanScene/big_map_super");
            }
            else if (UserModel.getInstance().warClan.currModeWarClan == MAP_NORMAL)
            {
                pre = Util.createPrefab("Prefabs/WarClanScene/big_map_normal");
            }
            big_map_panel = Instantiate(pre) as GameObject;
            big_map_panel.transform.SetParent(map_panel.content.transform);
            big_map_panel.transform.localScale = Vector2.one;
            // Remembers the mode in PlayerPrefs and requests this map's status from the session.
            PlayerPrefs.SetInt("ModeWarClan", UserModel.getInstance().warClan.currModeWarClan);
            Game.GetInstance().session.GetStatusMapWarClan(UserModel.getInstance().warClan.currModeWarClan);
            firstTimes = false;
        }
    }

    public IEnumerator changingMap()
    {
        // Gives the Start animation one second to play before the map is swapped.
        yield return new WaitForSeconds(1f);
        Object pre = null;
        // Scroll position and velocity are reset so the new map opens at the origin without
        // inherited motion.
        map_panel.content.anchoredPosition = Vector2.zero;
        map_panel.velocity = Vector2.zero;
        if (big_map_panel != null)
        {
            Destroy(big_map_panel.gameObject);
        }
        if (UserModel.getInstance().warClan.currModeWarClan == MAP_SUPER)
        {
            pre = Util.createPrefab("Prefabs/WarClanScene/big_map_super");
        }
        else if (UserModel.getInstance().warClan.currModeWarClan == MAP_NORMAL)
        {
            pre = Util.createPrefab("Prefabs/WarClanScene/big_map_normal");
        }
        big_map_panel = Instantiate(pre) as GameObject;
        big_map_panel.transform.SetParent(map_panel.content.transform);
        big_map_panel.transform.localScale = Vector2.one;
        PlayerPrefs.SetInt("ModeWarClan", UserModel.getInstance().warClan.currModeWarClan);
        Game.GetInstance().session.GetStatusMapWarClan(UserModel.getInstance().warClan.currModeWarClan);
        // Plays the End animation and clears changeMap after it, which allows the next switch.
        StartCoroutine(endChangeMap());
    }

    public IEnumerator endChangeMap()
    {
        aniLoadingMap.Play("End");
        yield return new WaitForSeconds(0.5f);
        changeMap = false;
        Util.hide(aniLoadingMap.gameObject);
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == 219)
        {
            com.proto.ListCommonVector res = K2Socket1.parse<com.proto.ListCommonVector>(data);
            // The first vector carries the countdown, the player's room id, and the message shown
            // later when changing gate.
            UserModel.getInstance().warClan.timeWarClan = (TimeStruct)res.aVector[0].aNumber[0];
            UserModel.getInstance().warClan.myRoomId = (int)res.aVector[0].aNumber[1];
            if (UserModel.getInstance().warClan.timeWarClan.time > 0)
            {
                timeWar_txt.text = Timer.calculatingTimeDisplay(UserModel.getInstance().warClan.timeWarClan.time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
            }
            msgChangeGate = res.aVector[0].aString[0];
            // Each later vector fills the map child one index before it; for example, vector 3
            // fills child 2 with its room id, star count and two strings.
            for (int i = 1; i < res.aVector.Count; i++)
            {
                int index = (int)res.aVector[i].aNumber[0];
                int star = (int)res.aVector[i].aNumber[1];
                string nameTopClan = res.aVector[i].aString[0];
                string nameGate = res.aVector[i].aString[1];
                if (big_map_panel.transform.GetChild(i-1) != null)
                {
                    ItemGateMapController item = big_map_panel.transform.GetChild(i-1).GetComponent<ItemGateMapController>();
                    item.InitItem(index, nameGate, star, nameTopClan);
                    // Every gate reports its clicks to ItemMapClick.
                    item.onclickCB = ItemMapClick;
                }
            }
        }
        else if (eventId == 220 || eventId == 223 || eventId == 224)
        {
            // The three preview replies may arrive in any order; each stores its part and
            // increments loadedData.
            if (eventId == 220)
            {
                com.proto.ListCommonVector res = K2Socket1.parse<com.proto.ListCommonVector>(data);
                lstReward = RewardModel.parseListReward(res.aVector[0].aNumber, true);
                lstRewardVIP = RewardModel.parseListReward(res.aVector[1].aNumber, true);
                loadedData++;
            }
            else if (eventId == 223)
            {
                lstCommTopClan = K2Socket1.parse<com.proto.ListCommonVector>(data);
                loadedData++;
            }
            else if (eventId == 224)
            {
                lstCommTopPerson = K2Socket1.parse<com.proto.ListCommonVector>(data);
                loadedData++;
            }
            if(loadedData == 3)
            {
                // Both are reset together, so the next gate click starts a fresh count.
                loadedData = 0;
                loadingGate = false;
                // The popup is created once and re-shown afterwards. InitPopup must run first
                // because it installs the row binder that the clan setter's tab refresh relies on,
                // and the clan setter also switches the popup to the clan tab.
                if (popupInfoGate == null)
                {
                    Object pre = Util.createPrefab("Prefabs/WarClanScene/PopupInfoGateWarClan");
                    popupInfoGate = Instantiate(pre) as GameObject;
                    popupInfoGate.transform.SetParent(Util.CanvasPopupPanel);
                    popupInfoGate.GetComponent<PopupInfoGateController>().InitPopup(currIdRoom, currNameGate, currNameTopClan, lstReward, lstRewardVIP, msgChangeGate);
                    popupInfoGate.GetComponent<PopupInfoGateController>().SetDataRankTopClan(lstCommTopClan);
                    popupInfoGate.GetComponent<PopupInfoGateController>().SetDataRankTopPerson(lstCommTopPerson);
                }
                else
                {
                    Util.show(popupInfoGate);
                    popupInfoGate.GetComponent<PopupInfoGateController>().InitPopup(currIdRoom, currNameGate, currNameTopClan,lstReward, lstRewardVIP, msgChangeGate);
                    popupInfoGate.GetComponent<PopupInfoGateController>().SetDataRankTopClan(lstCommTopClan);
                    popupInfoGate.GetComponent<PopupInfoGateController>().SetDataRankTopPerson(lstCommTopPerson);
                }
            }
            
        }
    }

}
