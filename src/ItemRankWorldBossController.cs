/*
 * Draws one world boss ranking row from a RankAtkWorldBossModel: the rank with a medal background
 * for places 1 to 3, then avatar, name, level and total attack.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRankWorldBossController : MonoBehaviour
{
    public Text rank_txt, level_txt, name_txt, atk_txt;
    public Image iconAvatar;
    public Image bgrRank;

    public void Init(RankAtkWorldBossModel model)
    {
        this.rank_txt.text = model.rank+"";
        // Reset to opaque so the row can be drawn again; any rank outside 1–3 hides the medal by
        // setting alpha to 0.
        this.bgrRank.color = new Color(1, 1, 1, 1);
        switch (model.rank)
        {
            case 1:
                this.bgrRank.sprite = Util.createSprite("Images/ClanScene/clan_rank1");
                break;
            case 2:
                this.bgrRank.sprite = Util.createSprite("Images/ClanScene/clan_rank2");
                break;
            case 3:
                this.bgrRank.sprite = Util.createSprite("Images/ClanScene/clan_rank3");
                break;
            default:
                this.bgrRank.color = new Color(1, 1, 1, 0);
                break;
        }

        // Without avatar data the sprite already on the image is kept.
        if (model.mAvatar != null)
        {
            this.iconAvatar.sprite = Util.createUserAvatar(model.mAvatar.getAvatarId(PlayerAvatar.USER_AVATAR));
        }
        this.name_txt.text = model.name;
        this.level_txt.text = model.level.ToString();
        this.atk_txt.text = model.totalAtk.ToString();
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
