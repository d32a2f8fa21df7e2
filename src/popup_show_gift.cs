/*
 * Popup that lays out rewards in a horizontal row, starts each item at zero scale and pops the
 * items in one by one. The close button works only once that sequence reaches the last item, and
 * closing shrinks the content and then destroys the popup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class popup_show_gift : MonoBehaviour
{
    public Transform parent_Hor;
    public Transform parent_Scroll;
    public GameObject scroll_Rect;
    public GameObject hor_Rect;
    public GameObject content;
    bool showed = false;
    // Use this for initialization
    public void initPopup(List<RewardModel> listReward, float delay = 0f)
    {
        Util.hide(scroll_Rect);
        Util.show(hor_Rect);
        // PopupGift fills parent_Hor with the reward items, and each child is then set to zero
        // scale so ShowItem can pop it in.
        PopupGift.initPopupGift(listReward, parent_Hor, 100, 100, true);
        foreach (Transform child in parent_Hor)
        {
            child.localScale = Vector2.zero;
        }
        Util.show(parent_Hor.gameObject);
        StartCoroutine(ShowItem(delay));
    }
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator ShowItem(float delay)
    {
        yield return new WaitForSeconds(delay);
        // After the delay, the items scale up one every 0.5 s with a 0.5 s back-out ease; showed
        // is set when the last item starts, and again after the loop so an empty list still allows
        // closing.
        for (int i = 0; i < parent_Hor.childCount; i++)
        {
            Util.ScaleGameObject(parent_Hor.GetChild(i).gameObject, Vector3.one, 0.5f, GoEaseType.backOut);
            if (i == (parent_Hor.childCount - 1))
                showed = true;
            yield return new WaitForSeconds(0.5f);
        }
        showed = true;
    }
    IEnumerator PopupShow()
    {
        yield return new WaitForSeconds(0.001f);
        Util.ScaleGameObject(content, Vector3.one, 0.3f, GoEaseType.backOut);
    }
    IEnumerator PopupHide()
    {
        // The content shrinks over 0.3 s, and then the whole popup object is destroyed.
        Util.ScaleGameObject(content, Vector3.zero, 0.3f, GoEaseType.backIn);
        yield return new WaitForSeconds(0.3f);
        Destroy(gameObject);
    }
    public void CloseClick()
    {
        // Clicks made before the last item has started showing are ignored.
        if (showed)
        {
            StartCoroutine(PopupHide());
        }
    }
}
