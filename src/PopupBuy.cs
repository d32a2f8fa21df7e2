/*
 * Builds the purchase options popup from UserModel.lstShowBuy, one ItemBuy row per key with the
 * key as its label. A value of "0" marks the in-app purchase row, which is kept in mKey for
 * PanelStore to wire. Any other value is a URL template opened in the browser.
 */
using UnityEngine;
using UnityEngine.Events;
public class PopupBuy : MonoBehaviour {

    public RectTransform rect;
    public Transform content;

    public ItemBuy mKey;
    public PanelStore panelStore;

    public void initData(PanelStore panelStore) {
        this.panelStore = panelStore;
        Object pr_item = Util.createPrefab ("Prefabs/ShopIAP/ItemBuy");
        int index = 0;
        // index changes only in the skip branch, so with a CP_CODE ending in "77" only the first
        // key is skipped and every later key gets a row.
        foreach (string key in UserModel.getInstance().lstShowBuy.Keys) {
            if (index != 1 && BemConstants.CP_CODE.EndsWith ("77")) {
                index++;
                continue;
            }
            GameObject go_item = Instantiate(pr_item) as GameObject;

            go_item.transform.SetParent(content);

            ItemBuy item = go_item.GetComponent<ItemBuy>();

            item.label.text = key;
            if (UserModel.getInstance ().lstShowBuy[key].Equals ("0")) {
                mKey = item;
            } else {
                item.btn.onClick.AddListener(() => {
                    // The placeholders are filled at click time, so the product follows the
                    // store's currentBuyId at that moment.
                    string url = UserModel.getInstance().lstShowBuy[key].Replace("<serverId>", "" + UserModel.getInstance().serverId);
                    url = url.Replace("<itemId>", "" + IAPLorrarex.PRODUCT_PACKAGE_GEM[panelStore.currentBuyId]);
                    Application.OpenURL (url);
                });
            }

        }
        // 80 units of header plus 60 per row at a fixed width of 620, so three rows give 620 by
        // 260.
        float hei = 80 + content.childCount * 60;

        rect.sizeDelta = new Vector2(620, hei);
    }
    public void close() {
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update () {
        
    }
}
