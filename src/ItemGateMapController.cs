using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One gate on the war map; clicking it reports its id and the two labels it shows.
/// </summary>
public class ItemGateMapController : MonoBehaviour
{
    public Text name_clan_txt;
    public Text name_gate_txt;
    public Transform layoutStar;
    public GameObject focus;
    public delegate void ItemGateMapClick(int id, string nameClan, string nameGate);
    public ItemGateMapClick onclickCB;
    private int idItem;
    void Start()
    {
    }

    void Update()
    {
    }

    public void InitItem(int id, string nameTop = "", int star = 0, string nameRoom = "")
    {
        idItem = id;
        name_gate_txt.text = nameRoom;
        if (string.IsNullOrEmpty(nameTop))
        {
            // With no top clan name, the whole name holder is hidden, not just the text.
            Util.hide(name_clan_txt.transform.parent.gameObject);
        }
        else
        {
            Util.show(name_clan_txt.transform.parent.gameObject);
            name_clan_txt.text = nameTop;
        }
        // Only turns stars on, never off, so a reused item keeps stars from a previous call; star
        // must not exceed the child count of layoutStar.
        for (int i = 0; i < star; i++)
        {
            Util.show(layoutStar.GetChild(i).gameObject);
        }
        // Highlights the gate the player currently belongs to.
        if (id == UserModel.getInstance().warClan.myRoomId) Util.show(focus);
        else
        {
            Util.hide(focus);
        }
    }
    public void ItemClick()
    {
        if (onclickCB != null)
        {
            // Passes the texts as displayed, so the clan name is stale when its holder was hidden.
            onclickCB(idItem, name_clan_txt.text, name_gate_txt.text);
        }
    }
}
