/*
 * Fills one row of a statistics table from a StatisticalClanWarModel. It sets a medal sprite for
 * ranks 1 to 3 and a stripe by rank parity, then writes the rank, member name, score and numbCamp.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemStatisticalController : MonoBehaviour {
    public Text stt_txt;
    public Text nameClan_txt;
    public Text score_txt;
    public Text numbCamp_txt;
    public GameObject bgr0_Item;
    public GameObject bgr1_Item;
    public Image bgrSTT;

    private StatisticalClanWarModel data_model;

    public void Intit(StatisticalClanWarModel data)
    {
        data_model = data;
        if (bgrSTT)
        {
            // Set opaque again before the switch, because ranks other than 1 to 3 fade the image
            // to alpha 0.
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
        // stt is parsed a second time here, and a non-numeric stt throws before any text is set.
        // Rank 5 is odd, so it shows bgr0_Item.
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
        nameClan_txt.text = Util.SpilitString(data.nameMember, 20);
        score_txt.text = "" + data.score;
        numbCamp_txt.text = "" + data.numbCamp;
    }
    void Start () {     
  }

  void Update () {
         
  }
}
