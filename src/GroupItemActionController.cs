/*
 * One page of up to listItem.Length action cards. InitGroupItemAction fills and shows one card per
 * model and wires each card to ItemClick with its action id. ItemClick turns that id into the
 * matching session request or scene change.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroupItemActionController : GameStateListener
{
    public ItemActionController[] listItem;

    public void InitGroupItemAction(List<ActionModel> lstInfoAction)
    {
        // The list must not be longer than listItem; ActionSceneController passes at most four.
        // Cards past the end of the list are left as they are.
        for (int i = 0; i < lstInfoAction.Count; i++)
        {
            listItem[i].initItemAction(lstInfoAction[i], 
                                        new CallFunc(ItemClick, lstInfoAction[i].id));
            Util.show(listItem[i].gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ItemClick(object idItem)
    {
        switch ((int)idItem)
        {
            case ActionSceneController.ACTION_HUNTING:
                Game.GetInstance().session.GetActionHuntingStatus();
                break;
            case ActionSceneController.ACTION_WORLD_BOSS:
                Game.GetInstance().session.GetActionBossStatus();
                break;
            case ActionSceneController.ACTION_MATERIAL:
                Game.GetInstance().session.GetActionMaterialStatus();
                break;
            case ActionSceneController.ACTION_WAR_CLAN:
                // Clan war mode comes from the saved preference, defaulting to 1, and is stored on
                // the user model before it is sent.
                UserModel.getInstance().warClan.currModeWarClan = PlayerPrefs.GetInt("ModeWarClan", 1);
                Game.GetInstance().session.GetStatusMapWarClan(UserModel.getInstance().warClan.currModeWarClan);
                break;
            case ActionSceneController.ACTION_ARENA:
                loadScene("ArenaScene");
                break;
            default:
                break;
        }
    }
}
