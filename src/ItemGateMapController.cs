/*
 * Draws one gate on the war map and reports clicks. InitItem stores the id, sets the gate and
 * holder-clan texts, shows as many stars as given and marks the gate when its id equals the
 * player's own room. ItemClick hands the id and the shown texts to whatever callback the map
 * assigned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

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
        // With no holder, the whole parent of the clan text is hidden and its text is cleared.
        if (string.IsNullOrEmpty(nameTop))
        {
            Util.hide(name_clan_txt.transform.parent.gameObject);
            name_clan_txt.text = "";
        }
        else
        {
            Util.show(name_clan_txt.transform.parent.gameObject);
            name_clan_txt.text = nameTop;
        }
        // Shows the first star children of layoutStar and hides the rest.
        for (int i = 0; i < layoutStar.childCount; i++)
        {
            if (i < star) Util.show(layoutStar.GetChild(i).gameObject);
            else Util.hide(layoutStar.GetChild(i).gameObject);
        }
        // Example: with myRoomId 12, the gate with id 12 shows focus and any other id hides it, so
        // a refilled item loses a stale mark.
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
            // Passes the texts as displayed; the clan name is empty when its holder is hidden.
            onclickCB(idItem, name_clan_txt.text, name_gate_txt.text);
        }
    }
}
