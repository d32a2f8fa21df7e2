/*
 * Shows one rank's icon, name and rewards. fillData looks up the rank in DatabaseModel.dataRank,
 * parses its bonus string into RewardModel entries, and binds them into a horizontal pool, or
 * shows the no-gift object when the list is empty. Tapping a reward opens a ToolTipReview at that
 * cell's position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class ItemGiftRank : MonoBehaviour {
    [SerializeField]
    Image m_ImgRank;
    [SerializeField]
    Text m_TxtRank;
    [SerializeField]
    HorizontalPoolGroup m_PoolGift;
    [SerializeField]
    GameObject m_GoPoolGift;
    [SerializeField]
    GameObject m_GoNoGift;
    /// <summary>
    /// Makes sure the pool's cell binder is registered only on the first fillData call.
    /// </summary>
    bool initPool = false;

    /// <summary>
    /// Reused list handed to the pool; it is cleared and refilled on each fill.
    /// </summary>
    List<object> adapter = new List<object>();


    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void fillData(int rankId)
    {
        if (!initPool)
        {
            initPool = true;
            m_PoolGift.howToUseCellData((GameObject go, object data) =>
            {
                RewardModel model = (RewardModel)data;
                ItemGift script = go.GetComponent<ItemGift>();
                script.fillData(model.type, model.imgId, model.rank, model.number);
                script.onClickCallback(() =>
                {
                    ToolTipReview.showYourself(script.CenterWorldPos, model.type, model.imgId, model.rank, model.nameItem, model.desc, ToolTipReview.getSysIndex(model));
                }); 
            });
        }

        RankModel model_ = DatabaseModel.getInstance().dataRank[rankId];
        m_ImgRank.sprite = Util.createSpriteRank(rankId, false);
        m_TxtRank.text = model_.rankName;

        // Both holders are hidden first, so exactly one is shown by the branch below.
        Util.hide(m_GoPoolGift);
        Util.hide(m_GoNoGift);

        List<RewardModel> lstRw = RewardModel.parseListReward(model_.bonus);
        if (lstRw.Count > 0)
        {
            Util.show(m_GoPoolGift);
            adapter.Clear();
            for (int i = 0; i < lstRw.Count; i++)
            {
                adapter.Add(lstRw[i]);
            }
            m_PoolGift.setAdapter(adapter);
        }
        else
        {
            Util.show(m_GoNoGift);
        }
    }

    public void viewRankDetail()
    {
        PopupRankDetail.showYourSelf();
    }
}
