/*
 * Fills one clan search result row with the clan's name, member count against its level's maximum,
 * level and flag icon, and passes the join button press to joinCB when one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClanItemFindController : MonoBehaviour {

    public Text nameCLan;
    public Text memberClan;
    public Text level;
    public Image iconAvatar;
    public CallFunc joinCB;

    public void Init(UserClanModel data)
    {
        nameCLan.text = data.nameClan;
        memberClan.text = data.numbMember + "/" + DatabaseModel.getInstance().dataClanConfig[data.levelClan].maxMember;
        level.text = data.levelClan.ToString();
        iconAvatar.sprite = Util.createIconClan(data.idFlag);
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void JointClick()
    {
        if (joinCB != null)
        {
            joinCB.execute();
        }
    }
}
