/*
 * The members who got a clan war reward, one ItemStatisticalController row each.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupStatisticaGiftlWarClan : MonoBehaviour {
    public VerticalPoolGroup verPoolGr;
    public GameObject content;

    /// <summary>
    /// The cell filler is set before setAdapter so each pooled row is built through its
    /// ItemStatisticalController. The members are copied into the List&lt;object&gt; the pool
    /// takes.
    /// </summary>
    public void InitPopup(List<StatisticalClanWarModel> members) {
        verPoolGr.howToUseCellData(delegate(GameObject go, object data) {
            go.GetComponent<ItemStatisticalController>().Intit((StatisticalClanWarModel)data);
        });
        verPoolGr.setAdapter(new List<object>(members.ToArray()), true);
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true));
    }

    public void CloseClick() {
        // The content slides 800 units down, and the popup is destroyed in the callback.
        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }
}
