/*
 * Fills one row of a clan ranking using the same medal and stripe scheme as the player row,
 * showing the item name as the clan name along with the score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemRankWarController : MonoBehaviour {
    public Text stt_txt;
    public Text nameClan_txt;
    public Text score_txt;
    public GameObject bgr0_Item;
    public GameObject bgr1_Item;
    public Image bgrSTT;

    private RankTopWarClanModel data_model;
    public void Intit(RankTopWarClanModel data)
    {
        data_model = data;
        if (bgrSTT)
        {
            // Reset to opaque first, since the default case makes the image transparent for ranks
            // above 3.
            bgrSTT.color = new Color(1, 1, 1, 1);
            switch (int.Parse(data.stt))
            {
                case 1:
                    bgrSTT.sprite = Util.createSprite("Images/ClanScene/clan_rank1");
                    break;
                case 2:
                    bgrSTT.sprite = Util.createSprite("Images/ClanScene/clan_rank2");
                    break;
                case 3:
                    bgrSTT.sprite = Util.createSprite("Images/ClanScene/clan_rank3");
                    break;
                default:
                    bgrSTT.color = new Color(1, 1, 1, 0);
                    break;
            }
        }
        // Unlike in the player row, both stripe objects are used without a null check, so both
        // must be assigned; for example, rank 3 shows bgr0_Item.
        if (int.Parse(data.stt) % 2 != 0)
        {
            Util.show(bgr0_Item);
            Util.hide(bgr1_Item);
        }
        else
        {
            Util.hide(bgr0_Item);
            Util.show(bgr1_Item);
        }
        stt_txt.text = data.stt;
        nameClan_txt.text = Util.SpilitString(data.nameItem, 10);
        score_txt.text = "" + data.score;
    }
    void Start () {     
  }

  void Update () {
         
  }
}
