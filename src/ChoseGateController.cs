/*
 * The gate list of a boss map (ten gates: keys mapId*10+1 to mapId*10+10 of the mode's gate
 * stars). Gates up to the mode's current one are open, the current one is picked first, later ones
 * are locked. Picking a gate sets gateId; PlayClick starts the boss fight on it, RefreshClick asks to buy
 * its fights of the day again (the exchange popup, type 7), SweepClick sweeps it.
 */
using UnityEngine;

public class ChoseGateController : MonoBehaviour {
    public int gateId;

    [SerializeField] private Transform m_LayoutGate;
    [SerializeField] private GameObject m_ItemGate;

    private const int GATE_COUNT = 10;

    public void InitListGate(int mapId) {
        Util.hide(m_ItemGate);
        foreach (Transform child in m_LayoutGate) {
            if (child.gameObject != m_ItemGate) {
                Destroy(child.gameObject);
            }
        }
        int mode = UserModel.getInstance().mMapBossStatus.currentMode;
        ModeBossStatus status = null;
        UserModel.getInstance().mMapBossStatus.lstMode.TryGetValue(mode, out status);
        int currentMap = status != null ? status.currentMap : 1;
        gateId = 0;
        for (int i = 1; i <= GATE_COUNT; i++) {
            GateBossModel gate = new GateBossModel();
            gate.id = mapId * 10 + i;
            gate.name = getGateName(gate.id, i);
            int star = 0;
            if (status != null) {
                status.lstGateStar.TryGetValue(gate.id, out star);
            }
            gate.currStar = star;
            gate.type = gate.id < currentMap ? GateBossModel.TYPE_OPEN : (gate.id == currentMap ? GateBossModel.TYPE_CURRENT : GateBossModel.TYPE_LOCK);

            ItemGateControl item = PoolGroup.createCell(m_ItemGate, m_LayoutGate).GetComponent<ItemGateControl>();
            item.onclick = new CallFunc(GateClick, gate.id);
            item.InitItem(gate);
        }
    }

    private string getGateName(int id, int index) {
        DatabaseMap map = DatabaseModel.getInstance().dataAiBoss;
        if (map != null && map.gate_boss != null) {
            foreach (GateBossModel gate in map.gate_boss) {
                if (gate.id == id) {
                    return gate.name;
                }
            }
        }
        return index + "";
    }

    public void GateClick(object id) {
        gateId = (int)id;
    }

    public void PlayClick() {
        if (gateId > 0) {
            Game.GetInstance().session.playBoss(gateId, UserModel.getInstance().mMapBossStatus.currentMode);
        }
    }

    public void RefreshClick() {
        if (gateId > 0) {
            Game.GetInstance().session.refeshMapBossStatus(gateId);
        }
    }

    public void SweepClick() {
        if (gateId > 0) {
            Game.GetInstance().session.clearBoss(UserModel.getInstance().mMapBossStatus.currentMode, gateId);
        }
    }

    public void CloseClick() {
        Util.hide(gameObject);
    }
}
