/*
 * Shows the activity list. On start, and whenever the shared updateInfo flag is raised, it asks
 * the session for action status. The reply (event 200) is parsed into ActionModel entries, split
 * into pages of four and handed to GroupItemActionController pages inside a snapping scroll view.
 * Later replies open the hunting, material or world boss popups under the popup canvas, or load
 * the clan war map scene. Each ProcessKEvent override passes the event to the GameStateListener
 * base first.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ActionSceneController : GameStateListener
{
    public Text labelRoom;
    public GameObject panelModeAction;
    public ScrollSnapRect scrollSnap;
    
    /// <summary>
    /// Entries from the last status reply, rebuilt from scratch on each reply; arena entries are
    /// left out unless the current language is Vietnamese.
    /// </summary>
    private System.Collections.Generic.List<ActionModel> lstInfoAction = new System.Collections.Generic.List<ActionModel>();
    /// <summary>
    /// Page objects currently under panelModeAction, kept so they can be destroyed when the list is
    /// rebuilt.
    /// </summary>
    private System.Collections.Generic.List<GameObject> lstGroups = new System.Collections.Generic.List<GameObject>();

    /// <summary>
    /// Action ids as sent in the first number of each server entry; GroupItemActionController and
    /// ItemActionController switch on the same values.
    /// </summary>
    public const int ACTION_HUNTING = 1;
    public const int ACTION_WORLD_BOSS = 2;
    public const int ACTION_MATERIAL = 3;
    public const int ACTION_WAR_CLAN = 5;
    public const int ACTION_ARENA = 105;

    void Start()
	{
		string nameRoom = ScriptLocalization.Title_Hoatdong;
		labelRoom.text = nameRoom;
		// Marks the room model as being in this scene before the first request; close() sets it
		// back to -1.
		UserModel.getInstance().roomModel.currTypePlay = RoomModel.HOATDONG;
		Game.GetInstance().session.GetActionStatus();
    }
	
	void Update()
	{
		if(UserModel.getInstance().actionSceneModel.updateInfo)
		{
			// The flag is cleared before the request, so one raise of the flag leads to one status
			// request.
			UserModel.getInstance().actionSceneModel.updateInfo = false;
			Game.GetInstance().session.GetActionStatus();
		}
	}
	
    void InitGroupModeAction()
    {        
        int count = 0;
        int numPage  = 0;
        Object objIconAction = Util.createPrefab("Prefabs/ActionScene/ItemGroupAction");

        foreach (GameObject go in lstGroups)
        {
            Destroy(go);
        }
        lstGroups.Clear();

        // Destroy only takes effect at the end of the frame, so the old pages are detached now to
        // keep them out of the panel while the new pages are added and the scroll snap is
        // initialised.
        panelModeAction.transform.DetachChildren();

        System.Collections.Generic.List<ActionModel> groupModel = new System.Collections.Generic.List<ActionModel>();
        // Ceiling of Count / 4: with 5 entries this is 1 + 1 = 2 pages, with 8 it is 2 + 0 = 2,
        // and with no entries no pages are made.
        numPage = lstInfoAction.Count / 4 + (lstInfoAction.Count % 4 > 0 ? 1 : 0);
        for (int i = 0; i < numPage; i++)
        {
            GameObject objPage = Instantiate(objIconAction) as GameObject;
            objPage.transform.SetParent(panelModeAction.transform);
            objPage.transform.localScale = Vector2.one;
            lstGroups.Add(objPage);
        }

        if (scrollSnap)
        {
            // Runs after every new page has been parented to the panel, so it sees the whole new
            // page set.
            scrollSnap.InitScrollSnap();
        }

        for (int i = 0; i < lstInfoAction.Count; i++)
        {
            groupModel.Add(lstInfoAction[i]);
            // A chunk is handed off at every fourth entry or at the last one: with 5 entries,
            // indices 0–3 go to page 0 and index 4 goes to page 1. The same list object is reused
            // and cleared after each hand-off.
            if (i == lstInfoAction.Count - 1 || (i + 1) % 4 == 0)
            {
                lstGroups[count].GetComponent<GroupItemActionController>().InitGroupItemAction(groupModel);
                groupModel.Clear();
                count++;
            }
        }
    }

    public void close()
    {
        // Leaving is refused while a PanelSearching is present in the scene.
        PanelSearching panelSearching = FindObjectOfType<PanelSearching>();
        if (panelSearching == null)
        {
            UserModel.getInstance().roomModel.currTypePlay = -1;
            loadScene("GameSelectScene");
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == 200)
        {
            com.proto.ListCommonVector rs = K2Socket1.parse<com.proto.ListCommonVector>(data);
            lstInfoAction.Clear();
            for (int i = 0; i < rs.aVector.Count; i++)
            {
                ActionModel model = new ActionModel();
                // Number 0 of each vector is the action id; how the remaining numbers are read
                // depends on that id.
                model.id = (int)rs.aVector[i].aNumber[0];
                if (model.id == ACTION_HUNTING || model.id == ACTION_MATERIAL)
                {
                    // Hunting and material send their remaining attempt count in number 1; their
                    // actionStatus stays at its default of 0.
                    model.timesWar               = (int)rs.aVector[i].aNumber[1];
                }
                else if (model.id == ACTION_WORLD_BOSS || model.id == ACTION_WAR_CLAN || model.id == ACTION_ARENA)
                {
                    // Timed actions send an open flag in number 1 and a countdown in number 2.
                    model.actionStatus           = (int)rs.aVector[i].aNumber[1];
                    model.timeCountDown          = rs.aVector[i].aNumber[2];
                }
                model.descrStt                   = rs.aVector[i].aString[0];

                if (I2.Loc.LocalizationManager.CurrentLanguage == "Vietnamese")
                {
                    lstInfoAction.Add(model);
                }
                else
                {
                    if (model.id != ACTION_ARENA)
                    {
                        lstInfoAction.Add(model);
                    }
                }
            }
            // Pages are rebuilt even when the reply is empty, which leaves the view with no pages.
            InitGroupModeAction();
        }
        else if (eventId == 212)
        {
            com.proto.ProtoGameStatus rs = K2Socket1.parse<com.proto.ProtoGameStatus>(data);
            Object objPopupInfo = Util.createPrefab("Prefabs/ActionScene/PopupMaterialAction");
            GameObject popInfo = Instantiate(objPopupInfo) as GameObject;
            // Each popup is a new instance under the shared popup canvas, filled from the parsed
            // status; this controller keeps no reference to it.
            popInfo.transform.parent = Util.CanvasPopupPanel;
            popInfo.transform.localScale = Vector3.one;
            popInfo.GetComponent<PopupMaterialActionController>().FillData(rs);
        }
        else if (eventId == 210)
        {
            com.proto.ProtoGameStatus rs = K2Socket1.parse<com.proto.ProtoGameStatus>(data);
            Object objPopupHunting = Util.createPrefab("Prefabs/ActionScene/PopupHunting");
            GameObject popS = Instantiate(objPopupHunting) as GameObject;
            popS.transform.parent = Util.CanvasPopupPanel;
            popS.transform.localScale = Vector3.one;
            popS.GetComponent<PopupHuntingController>().FillData(rs);
        }
        else if (eventId == 214)
        {
            com.proto.ProtoGameStatus rs = K2Socket1.parse<com.proto.ProtoGameStatus>(data);
            Object obj = Util.createPrefab("Prefabs/ActionScene/PopupWorldBoss");
            GameObject popInfo = Instantiate(obj) as GameObject;
            popInfo.transform.parent = Util.CanvasPopupPanel;
            popInfo.transform.localScale = Vector3.one;
            popInfo.GetComponent<PopupWorldBossController>().FillData(rs);
        }
        else if (eventId == 219)
        {
            loadScene("MapWarClanScene");
        }
    }
}
