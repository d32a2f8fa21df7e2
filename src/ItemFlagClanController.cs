/*
 * Shows one flag choice in the flag picker and reports its id to the picker's changflagCB when
 * tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemFlagClanController : MonoBehaviour {

    public PopupGuildFlagClan GuildFlagClan;
    public Image icon;
    private int id;

    public ItemFlagClanController() {
    }

    public void InitItem(int idIcon) {
        id = idIcon;
        icon.sprite = Util.createIconClan(idIcon);
    }

    /// <summary>
    /// Does nothing unless GuildFlagClan was assigned.
    /// </summary>
    public void ItemClick() {
        if (GuildFlagClan != null)
        {
            GuildFlagClan.changflagCB(id);
        }
    }


    void Start () {
	
	}
	

	void Update () {
	
	}
}
