/*
 * Reward row for one event milestone: a title, a horizontal pool of reward items, and one of two
 * claim states. fillData registers the pool's cell binder once and feeds it the rewards. It then
 * builds the title from an EventID-specific prefix plus the milestone requirement, and picks the
 * claim view from the status. Tapping a reward cell opens a tooltip describing that reward.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemEventReward : BaseEvent {
    [SerializeField]
    private Text m_TxtTitle;
    [SerializeField]
    private Text m_TxtNoClaim;
    [SerializeField]
    private HorizontalPoolGroup m_PoolReward;

    [SerializeField]
    private GameObject m_GoClaim;
    [SerializeField]
    private GameObject m_GoNoClaim;

    private bool m_IsInitPool;

    public override void fillData(object data)
    {
        base.fillData(data);
        MEventModel.MEventReward _mModel = (MEventModel.MEventReward)data;

        checkToInitPool();

        List<object> lstReward = new List<object>();
        for (int i = 0; i < _mModel.lstReward.Count; i++)
        {
            lstReward.Add(_mModel.lstReward[i]);
        }
        // setAdapter takes objects, so the typed rewards are copied into a List<object>.
        m_PoolReward.setAdapter(lstReward, true);


        string _txt = string.Empty;
        if (EventID == 1)
        {
            string _thuongcai = ScriptLocalization.Thuongcap;
            _txt = _thuongcai;
        }
        else if (EventID == 2)
        {
            string _thuongai = ScriptLocalization.Thuongai;
            _txt = _thuongai;
        }
        else if (EventID == 3)
        {
            string _thuongmoc = ScriptLocalization.Thuongmoc;
            _txt = _thuongmoc;
        }
        else if (EventID == 4)
        {
            string _thuongmoc = ScriptLocalization.Thuongmoc;
            _txt = _thuongmoc;
        }
        else if (EventID == 5)
        {
            string _thuonghang = ScriptLocalization.Thuonghang;
            _txt = _thuonghang;
        }
        else if (isEventSuper)
        {
            string _thuongmoc = ScriptLocalization.Thuongmoc;
            _txt = _thuongmoc;
        }
        // The prefix is drawn in the fixed colour, followed by the requirement, both in italics;
        // ids outside 1 to 10 get an empty prefix.
        m_TxtTitle.text = Util.StringItalics(Util.StringColor(_txt, "#6E645A")) + Util.StringItalics(_mModel.titleRequire);


        // Both views are hidden first, so a status other than the three known values leaves
        // neither shown.
        Util.hide(m_GoClaim);
        Util.hide(m_GoNoClaim);


        if (_mModel.status == MEventModel.STT_CAN_RECEIVE)
        {
            Util.show(m_GoClaim);
        }
        else if (_mModel.status == MEventModel.STT_NO_REVEIVE)
        {
            Util.show(m_GoNoClaim);
            string _nhan = ScriptLocalization.Nhan;
            m_TxtNoClaim.text = _nhan;
        }
        else if (_mModel.status == MEventModel.STT_RECEIVED)
        {
            Util.show(m_GoNoClaim);
            string _danhan = ScriptLocalization.Danhan;
            m_TxtNoClaim.text = _danhan;
        }
    }

    private void checkToInitPool()
    {
        // This guard registers the binder only on this instance's first fill, not on every reuse.
        if (!m_IsInitPool)
        {
            m_IsInitPool = true;
            m_PoolReward.howToUseCellData(delegate (GameObject go, object data)
            {
                RewardModel _mModel = (RewardModel)data;
                ItemGift script = go.GetComponent<ItemGift>();
                script.fillData(_mModel.type, _mModel.imgId, _mModel.rank, _mModel.number, string.Empty, false, -1);
                script.onClickCallback(delegate ()
                {
                    ToolTipReview.showYourself(script.CenterWorldPos, _mModel.type, _mModel.imgId, _mModel.rank, _mModel.nameItem, _mModel.desc, ToolTipReview.getSysIndex(_mModel), null, null);
                });
            });
        }
    }
}
