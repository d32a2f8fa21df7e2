/*
 * Static helpers for showing rewards. initPopupGift rebuilds a row of reward icons under a parent,
 * and createItemGif makes one icon. ShowPopupReward accepts either a raw number vector, which it
 * parses first, or a parsed list. It can play a chest effect before opening the reward popup,
 * delaying the popup to match.
 */
using com.proto;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopupGift{
    public static void initPopupGift(List<RewardModel> listReward, Transform parent, float width = 100f, float height = 100f, bool needName = true){
        if(parent.childCount > 0)
        {
            // Unity's Destroy takes effect at the end of the frame, so childCount does not drop
            // during this loop and every old child is removed.
            for(int i = 0; i < parent.childCount; i++)
            {
                GameObject.Destroy(parent.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < listReward.Count; i++) {
            RewardModel _bonus = listReward[i];
            // With needName false, an empty name is passed so the icon shows no label.
            PopupGift.createItemGif(parent, width, height).fillData(_bonus.type, _bonus.imgId, _bonus.rank, _bonus.number, needName? _bonus.nameItem : string.Empty, false, -1);
        }
    }

    public static ItemGift createItemGif(Transform parent, float width = 100f, float height = 100f){
        var prefab = Util.createPrefab("Prefabs/MissionScene/ItemReward");
        GameObject gameObject = (GameObject)GameObject.Instantiate(prefab);
        gameObject.transform.SetParent(parent);
        // SetParent keeps the world scale by default, so the local scale is reset to 1 to match
        // the parent.
        gameObject.transform.localScale = new Vector3(1, 1, 1);

        ItemGift itemGift = gameObject.GetComponent<ItemGift>();
        itemGift.setIconSize(width, height);
        return itemGift;
    }

    public static void ShowPopupReward(List<long> common, bool preview = false, bool needEffect = false){
        // This overload defaults needEffect to false, while the list overload defaults it to true.
        var lstReward = RewardModel.parseListReward(common, preview);
        ShowPopupReward(lstReward, needEffect);
    }

    /**
     * Show popup phan thuong, voi danh sach phan thuong
     * @lstReward: Danh sach phan thuong
     */
    public static void ShowPopupReward(List<RewardModel> lstReward, bool needEffect = true) {
        // An empty list shows nothing and plays no effect.
        if (lstReward.Count <= 0) {
            return;
        }

        float delayTime = 0;
        if (needEffect) {
            // An existing effect object found by name is reused. Otherwise a new one is
            // instantiated. Either way, the reward popup is told to wait 2 seconds.
            var objEffect = GameObject.Find("Effect_Open_Chest");
            if (objEffect == null) {
                var prefab = Util.createPrefab("Prefabs/Common/Effect_Open_Chest");
                GameObject.Instantiate(prefab);
            } else {
                objEffect.SetActive(true);
            }
            delayTime = 2;
        }

        var prefab2 = Util.createPrefab("Prefabs/Common/PopupReward");
        var instan = GameObject.Instantiate(prefab2) as GameObject;
        instan.transform.SetParent(Util.CanvasPopupPanel);
        instan.GetComponent<popup_show_gift>().initPopup(lstReward, delayTime);
    }
}
