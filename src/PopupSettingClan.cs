/*
 * The clan settings popup of the clan scene (ClanSceneController.SettingClick): the clan's status
 * (165) fills the slogan, join rule (0 open, 1 by request), trophies needed and flag; Save sends
 * them (151), Rename sends the new name (155). The server answers with the clan (175), which the
 * clan scene shows. Closing shows the clan home again.
 */
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class PopupSettingClan : GameStateListener {
    public InputField nameClan;
    public InputField slogan;
    public Dropdown typeJoin;
    public InputField cupJoin;
    public Image iconClan;
    public GameObject content;
    private int idFlag;

    void Start() {
        // option index = join rule
        typeJoin.options.Add(new Dropdown.OptionData("Tự do"));
        typeJoin.options.Add(new Dropdown.OptionData("Xét duyệt"));
        Game.GetInstance().session.GetClanStatus(UserModel.getInstance().clan.clanId);
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true, null, 0.5f));
    }

    public void SelectIconClanClick() {
        GameObject go = (GameObject)Instantiate(Util.createPrefab("Prefabs/ClanScene/PopupGuildFlag"));
        go.transform.SetParent(Util.CanvasPopupPanel);
        go.GetComponent<PopupGuildFlagClan>().changflagCB = delegate(int id) {
            idFlag = id;
            iconClan.sprite = Util.createIconClan(id);
        };
    }

    public void SaveClick() {
        int cup;
        if (!int.TryParse(cupJoin.text, out cup) || cup < 0) {
            Util.ShowToast(I2.Loc.ScriptLocalization.Bannhapkitulaso, 2);
            return;
        }
        Game.GetInstance().session.ClanSetting(typeJoin.value, cup, idFlag, slogan.text);
    }

    public void RenameClick() {
        if (nameClan.text.Length <= 0) {
            Util.ShowToast(I2.Loc.ScriptLocalization.Banchuanhaptenbang, 2);
            return;
        }
        Game.GetInstance().session.ChangeNameClan(nameClan.text);
    }

    public void CloseClick() {
        Destroy(gameObject);
        FindObjectOfType<ClanSceneController>().ShowHideHome();
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == BemConstants.CLAN_STATUS) {
            ProtoClan res = K2Socket1.parse<ProtoClan>(data);
            nameClan.text = res.name;
            slogan.text = res.slogan;
            typeJoin.value = (int)res.joinRule[0];
            cupJoin.text = res.joinRule[1] + "";
            idFlag = res.avatar;
            iconClan.sprite = Util.createIconClan(idFlag);
        } else if (eventId == BemConstants.CLAN_SETTING || eventId == BemConstants.CLAN_CHANGE_NAME) {
            Util.ShowToast(I2.Loc.ScriptLocalization.Daluuthongtin, 2);
        }
    }
}
