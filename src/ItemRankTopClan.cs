/*
 * Fills one row of the clan ranking table from a ProtoClan: position, medal background, flag,
 * name, member count and one value column. Rows are reused by a pool, so each call resets the
 * colour and sprites it may have changed before.
 */
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class ItemRankTopClan : MonoBehaviour
{

    [SerializeField]
    private Image m_ImgBgrItem;
    [SerializeField]
    private Image m_ImgBgrSTT;
    [SerializeField]
    private Image m_ImgClan;
    [SerializeField]
    private Text m_TxtSTT;
    [SerializeField]
    private Text m_TxtName;
    [SerializeField]
    private Text m_TxtMem;
    [SerializeField]
    private Text m_TxtNum;

    [SerializeField]
    private Sprite[] m_SprItem;
    [SerializeField]
    private Sprite[] m_SprSTT;

    /// <summary>
    /// columnId picks whether the last column shows level or trophies.
    /// </summary>
    public void fillData(int columnId, int stt, ProtoClan proto)
    {
        // Positive positions are shown as is; zero or negative ones show their absolute value with
        // a plus, e.g. -100 becomes "100+".
        if (stt > 0)
        {
            m_TxtSTT.text = stt + "";
        }
        else
        {
            m_TxtSTT.text = stt*-1 + "+";
        }

        // Reset to opaque first because a reused row may have been made transparent by the default
        // case below.
        m_ImgBgrSTT.color = new Color32(255, 255, 255, 255);
        // Only positions 1 to 3 get a medal sprite, taken from m_SprSTT[0] to [2]; every other
        // position hides the background with zero alpha.
        switch (stt)
        {
            case 1:
                m_ImgBgrSTT.sprite = m_SprSTT[0];
                break;
            case 2:
                m_ImgBgrSTT.sprite = m_SprSTT[1];
                break;
            case 3:
                m_ImgBgrSTT.sprite = m_SprSTT[2];
                break;
            default:
                m_ImgBgrSTT.color = new Color32(255, 255, 255, 0);
                break;
        }

        m_ImgClan.sprite = Util.createIconClan(proto.avatar);
        m_TxtName.text = proto.name;

        // Shows current members over the capacity for the clan's level, e.g. 12 members at a level
        // whose maxMember is 30 reads "12/30"; the level indexes dataClanConfig directly.
        m_TxtMem.text = proto.member + "/" + DatabaseModel.getInstance().dataClanConfig[proto.level].maxMember;

        // The viewer's own clan is highlighted with the second item sprite.
        if (proto.id == UserModel.getInstance().clan.clanId) {
            m_ImgBgrItem.sprite = m_SprItem[1];
        }else
        m_ImgBgrItem.sprite = m_SprItem[0];

        // Column ids other than level and trophy leave the number text unchanged.
        if (columnId == RankTopScript.CLAN_LEVEL)
        {
            m_TxtNum.text =proto.level + "";
        }
        else if (columnId == RankTopScript.CLAN_TROPHY)
        {
            m_TxtNum.text = proto.trophy + "";
        }


    }

}
