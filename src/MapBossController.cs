/*
 * Builds and refreshes the row of boss items for one map mode. initData instantiates seven
 * ItemMapBoss prefabs under layoutRect. updateStatus then reads the ModeBossStatus cached for the
 * current mode and pushes each boss's award status into its item. It also attaches a click
 * callback that leads to AwardClick. initData must run before updateStatus, because updateStatus
 * walks the item array it creates.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MapBossController : GameStateListener
{
    /// <summary>
    /// Mode ids; PanelRoomBoss shows mode m through listMapBoss[m - 1], so MAP_NORMAL uses index 0
    /// and MAP_SUPER index 1.
    /// </summary>
    public const int MAP_NORMAL = 1;
    public const int MAP_SUPER = 2;
    public RectTransform scrollRect;
    public RectTransform layoutRect;
    public PELTARIA_SliderMenu slider;
    List<object> lstMapBoss = new List<object>();
    ItemMapBossController[] item;
    Object objPreBoss;
    // Use this for initialization
    void Start()
    {
        Debug.Log("aaa");
    }

    public void setSnap(int index)
    {
        if (slider != null)
        {
            slider.LerpToPage(index);
        }
    }

    public void AwardClick(object id, object awardStt)
    {
        int pos = (int)id;
        int stt = (int)awardStt;
        Debug.Log("Nhan ne " + pos + " " + stt);
        // A status of zero or less is not sent to the session as a claim.
        if(stt<=0)
        {
                return;
        }
        Game.GetInstance().session.MapBossGetAward(pos, stt, UserModel.getInstance().mMapBossStatus.currentMode);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void updateStatus()
    {
        ModeBossStatus status = UserModel.getInstance().mMapBossStatus.lstMode[UserModel.getInstance().mMapBossStatus.currentMode];
        for (int i = 0; i < item.Length; i++)
        {
            if (status.lstBossStatus.ContainsKey(i))
            {
                // Only bosses with a stored status get a callback, and the status passed in is the
                // value held now, so a later change needs another updateStatus call.
                item[i].awardOnclick = new CallFunc(AwardClick, i, status.lstBossStatus[i]);
                item[i].UpdateAward(status.lstBossStatus[i]);
            }
            else
            {
                item[i].UpdateAward(0);
            }
        }
    }

    public void initData()
    {
        objPreBoss = Util.createPrefab("Prefabs/RoomScene/ItemMapBoss");
        // With a slider, its IsInitialized flag decides whether to build; without one, a null item
        // array does, so repeated calls do not add more items.
        if (slider != null ? !slider.IsInitialized : item == null)
        {
            item = new ItemMapBossController[7];
            for (int i = 0; i < item.Length; i++)
            {
                GameObject itm = Object.Instantiate(objPreBoss) as GameObject;
                itm.transform.SetParent(layoutRect);
                itm.transform.localScale = Vector3.one;
                item[i] = itm.GetComponent<ItemMapBossController>();
                item[i].Init(i, UserModel.getInstance().mMapBossStatus.currentMode, 0);
                itm.name = "ItemMapBoss" + i;
            }
            if(slider!=null)
            {
                slider.InitSnap();
            }
        }
        GuideManager.getInstance().initGuideScene("BossScene");
    }

}

public class BossMapModel
{
    public BossMapModel()
    {
        awardStt = 0;
    }
    public int idBoss;
    public string nameBoss;
    public int awardStt;
}
