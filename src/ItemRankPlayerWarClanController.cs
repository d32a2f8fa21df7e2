/*
 * Fills one row of a player ranking. Intit keeps the model, picks a medal sprite for ranks 1 to 3,
 * stripes the row by rank parity, and writes the rank, name, score and clan name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemRankPlayerWarClanController : MonoBehaviour {
    public Text stt_txt;
    public Text name_txt;
    public Text score_txt;
    public Text nameClan_txt;
    public GameObject bgr0_Item;
    public GameObject bgr1_Item;
    public Image bgrSTT;

    private StatisticalClanWarModel data_model;
    public void Intit(StatisticalClanWarModel data)
    {
        data_model = data;
        if (bgrSTT)
        {
            // Alpha is reset to opaque first, so a row refilled after showing a rank above 3 shows
            // its medal again.
            bgrSTT.color = new Color(1, 1, 1, 1);
            // stt must be an integer string, or int.Parse throws; ranks beyond 3 get a transparent
            // image instead of a sprite.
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
        if (bgr0_Item && bgr1_Item)
        {
            // Odd ranks show bgr0_Item and even ones show bgr1_Item; for example, rank 4 shows
            // bgr1_Item.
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
        }
        stt_txt.text = data.stt;
        name_txt.text = Util.SpilitString(data.nameMember, 20);
        score_txt.text = "" + data.score;
        nameClan_txt.text = "" + data.nameClan;
    }
    void Start () {     
  }

  void Update () {
         
  }
}
