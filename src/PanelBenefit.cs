/*
 * Shows the VIP benefit page for one tier at a time, starting at the tier after the player's
 * current VIP. The arrows move the tier, and fillData then clamps it to the range from 0 to the
 * last key of dataVIPBenefit, hiding the arrow at each end. It fills the benefit text and, when
 * the tier has gifts, a pooled reward list whose entries open a tooltip. resize is called by the
 * store popup to change the content area's height.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class PanelBenefit : MonoBehaviour
{
    [SerializeField] private UnityEngine.UI.Text m_TxtVip;
    [SerializeField] private UnityEngine.UI.Text m_TxtGiftUp;
    [SerializeField] private UnityEngine.UI.Text m_TxtGiftOther;
    [SerializeField] private UnityEngine.UI.ScrollRect m_SRMain;
    [SerializeField] private UnityEngine.UI.ScrollRect m_SRGiftUp;
    [SerializeField] private GameObject m_GoArrowRight;
    [SerializeField] private GameObject m_GoArrowLeft;
    [SerializeField] private RectTransform m_RectContent;

    private int m_CurrentVip;
    private int m_MaxVip;
    /// <summary>
    /// Reads the top tier before fillData runs, because normalizeVIP clamps against m_MaxVip.
    /// </summary>
    public void onShow()
    {

        m_MaxVip = DatabaseModel.getInstance().dataVIPBenefit.Keys.Last();
        m_CurrentVip = UserModel.getInstance().VIP + 1;
        fillData();
        Util.show(gameObject);
    }
    public void onHide()
    {
        Util.hide(gameObject);
    }

    /// <summary>
    /// "left" lowers the tier and "right" raises it; any other string leaves it as is but still
    /// refills the page.
    /// </summary>
    public void onArowClick(string dir)
    {
        if (dir.Equals("left"))
        {
            m_CurrentVip--;
        } else if (dir.Equals("right"))
        {
            m_CurrentVip++;
        }
        fillData();
    }

    /// <summary>
    /// Both arrows are shown first so that normalizeVIP only has to hide the one at a boundary;
    /// every tier from 0 to m_MaxVip must be a key in dataVIPBenefit, or the lookup throws.
    /// </summary>
    public void fillData()
    {

        Util.show(m_GoArrowLeft);
        Util.show(m_GoArrowRight);
        m_SRMain.content.anchoredPosition = Vector2.zero;
        normalizeVIP();

        m_TxtVip.text = m_CurrentVip + "";
        VIPBenefit temp = DatabaseModel.getInstance().dataVIPBenefit[m_CurrentVip];
        m_TxtGiftOther.text = temp.Benefit;
        Util.hide(m_TxtGiftUp.gameObject);
        Util.hide(m_SRGiftUp.gameObject);
        // The gift header names the tier below the one shown, so viewing tier 3 reads "VIP 2" in
        // orange.
        if (temp.lstGift.Count > 0 )
        {
            Util.show(m_TxtGiftUp.gameObject);
            Util.show(m_SRGiftUp.gameObject);
            string firstText = I2.Loc.ScriptLocalization.Tatcaquyenloi;
            string second = I2.Loc.ScriptLocalization.Quatang;
            m_TxtGiftUp.text = firstText + Util.StringColor(" VIP " + (m_CurrentVip - 1),"#FF8800") + "\n" 
                                         + temp.tip + '\n'
                                         + second;
            List<RewardModel> lsSource = RewardModel.parseListReward(temp.lstGift, true);
            showRewardWhenUpVip(lsSource);
        }
    }

    private void normalizeVIP()
    {
        if (m_CurrentVip >= m_MaxVip)
        {
            m_CurrentVip = m_MaxVip;
            Util.hide(m_GoArrowRight);
        }
        if (m_CurrentVip <= 0)
        {
            m_CurrentVip = 0;
            Util.hide(m_GoArrowLeft);
        }
    }
    /// <summary>
    /// Hides every existing child, then reuses child i for reward i and instantiates a new
    /// ItemReward only when the children run out, so the pool grows but never shrinks and leftover
    /// children stay hidden.
    /// </summary>
    private void showRewardWhenUpVip(List<RewardModel> rewards)
    {
        m_SRGiftUp.content.anchoredPosition = Vector2.zero;
        foreach (Transform child in m_SRGiftUp.content)
        {
            Util.hide(child.gameObject);
        }
        for (int i = 0; i < rewards.Count; i++)
        {
            Transform child = null;
            if (i < m_SRGiftUp.content.childCount)
            {
                child = m_SRGiftUp.content.GetChild(i);
            }
            if (child == null)
            {
                GameObject go = Instantiate(Util.createPrefab("Prefabs/MissionScene/ItemReward")) as GameObject;
                go.transform.SetParent(m_SRGiftUp.content);
                go.transform.localScale = Vector3.one;
                child = go.transform;
            }
            Util.show(child.gameObject);
            ItemGift rewardII = child.GetComponent<ItemGift>();
            RewardModel model = rewards[i];
            rewardII.fillData(model.type, model.imgId, model.rank, model.number, string.Empty, false, -1);
            // model is declared inside the loop, so each tooltip closure keeps its own reward.
            rewardII.onClickCallback(() => ToolTipReview.showYourself(Vector3.zero, model.type, model.imgId, model.rank, model.nameItem,
                                                                      model.desc, ToolTipReview.getSysIndex(model)));

        }

    }

    /// <summary>
    /// With a tip row the content sits 35 units lower and is 380 high; without one it sits at 0 and
    /// is 400 high, so its bottom edge lands at the same place either way. x and width are kept.
    /// </summary>
    public void resize(bool tip = true)
    {
        float x = m_RectContent.anchoredPosition.x;
        float y = tip ? -35 : 0;
        float w = m_RectContent.rect.width;
        float h = tip ? 380 : 400;
        m_RectContent.anchoredPosition = new Vector2(x,y);
        m_RectContent.sizeDelta = new Vector2(w, h);
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
