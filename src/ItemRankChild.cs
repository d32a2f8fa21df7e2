/*
 * One rank tier row: the rank's badge, its name and the trophy range that holds it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRankChild : MonoBehaviour {
    [SerializeField] private Image m_ImgRank;
    [SerializeField] private Text m_TxtName;
    [SerializeField] private Text m_TxtTrophy;

    public void fillData(int rankId, string rankName, long trophy, long max) {
        m_ImgRank.sprite = Util.createSpriteRank(rankId, true);
        m_TxtName.text = rankName;
        m_TxtTrophy.text = trophy + " - " + max;
    }

    public static void showYourSelf(Transform parent, int rankId, string rankName, long trophy, long max) {
        PoolGroup.createCell((GameObject)Util.createPrefab("Prefabs/ToolTip/ItemRankChild"), parent).GetComponent<ItemRankChild>().fillData(rankId, rankName, trophy, max);
    }
}
