/*
 * Draws one reward tier row: the rank number, a medal background for ranks 1 to 3, and the parsed
 * rewards laid out as 90 by 90 items in panelGift.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemGiftBossController : MonoBehaviour
{

    public Text rank_txt;
    public Image bgrRank;
    public Transform panelGift;

    public void InitItem(GiftBossModel data)
    {
        rank_txt.text = data.id.ToString();
        // Made opaque first, so a row drawn again after showing a rank above 3 gets its medal
        // back; ranks above 3 make the background fully transparent.
        bgrRank.color = new Color(1, 1, 1, 1);

        switch (data.id)
        {
            case 1:
                bgrRank.sprite = Util.createSprite("Images/ClanScene/clan_rank1");
                break;
            case 2:
                bgrRank.sprite = Util.createSprite("Images/ClanScene/clan_rank2");
                break;
            case 3:
                bgrRank.sprite = Util.createSprite("Images/ClanScene/clan_rank3");
                break;
            default:
                bgrRank.color = new Color(1, 1, 1, 0);
                break;
        }
        var listReward = RewardModel.parseListReward(data.lstReward, true);
        PopupGift.initPopupGift(listReward, panelGift, 90f, 90f, false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
