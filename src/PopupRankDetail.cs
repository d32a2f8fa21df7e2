/*
 * The rank tiers: the player's rank badge and trophies, then one row per rank with its trophy
 * range. onGift opens the season rewards of each rank.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rows come from dataRank in that dictionary's enumeration order, one ItemRankChild per rank under
/// m_LayoutRank, each given the rank's starting trophies and its max.
/// </summary>
public class PopupRankDetail : MonoBehaviour {
    [SerializeField] private Image m_ImgRank;
    [SerializeField] private Text m_TxtRank;
    [SerializeField] private Text m_TxtTrophy;
    [SerializeField] private Transform m_LayoutRank;
    [SerializeField] private GameObject m_GoContent;

    void Start() {
        UserModel user = UserModel.getInstance();
        m_ImgRank.sprite = Util.createSpriteRank((int)user.getRank());
        m_TxtRank.text = user.getRankName();
        m_TxtTrophy.text = user.getTrophy() + "";
        foreach (RankModel rank in DatabaseModel.getInstance().dataRank.Values) {
            ItemRankChild.showYourSelf(m_LayoutRank, rank.id, rank.rankName, rank.trophy, rank.max);
        }
        // Scale starts at zero so PopupScale grows the content to full size as the opening
        // animation.
        m_GoContent.transform.localScale = Vector3.zero;
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.one, true));
    }

    public void onGift() {
        PopupGiftRank.showYourSelf();
    }

    public void onClose() {
        // The content shrinks to zero first, and the popup object is destroyed only in the
        // callback once the animation ends.
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }

    /// <summary>
    /// Start builds the contents on the next frame after the prefab is placed under the popup
    /// panel.
    /// </summary>
    public static void showYourSelf() {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/HomeScene/PopupRankDetail")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
    }
}
