/*
 * The clan flag picker: one ItemFlagClanController per flag (ids 1 to FLAG_COUNT). A tapped flag
 * goes to changflagCB (set by the clan creation popup), and the picker closes.
 */
using UnityEngine;

public class PopupGuildFlagClan : MonoBehaviour {
    public delegate void PopupGuildFlagClanDelegate(int flagId);

    public PopupGuildFlagClanDelegate changflagCB;

    [SerializeField] private Transform m_LayoutFlag;
    [SerializeField] private GameObject m_ItemFlag;

    private const int FLAG_COUNT = 12;

    void Start() {
        Util.hide(m_ItemFlag);
        PopupGuildFlagClanDelegate chosen = changflagCB;
        changflagCB = delegate(int flagId) {
            if (chosen != null) {
                chosen(flagId);
            }
            CloseClick();
        };
        for (int i = 1; i <= FLAG_COUNT; i++) {
            ItemFlagClanController item = PoolGroup.createCell(m_ItemFlag, m_LayoutFlag).GetComponent<ItemFlagClanController>();
            item.GuildFlagClan = this;
            item.InitItem(i);
        }
    }

    public void CloseClick() {
        Destroy(gameObject);
    }
}
