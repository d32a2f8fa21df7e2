/*
 * Shows a grid of chat icons during a battle and hides itself after 8 seconds without a pick,
 * counted down with Time.deltaTime. InitPopup builds the pool only once; later calls just scroll
 * it back to the start. Picking an icon shows it over the local player's unit and sends it through
 * sessionBattle.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupChatIcon : GameStateListener
{
    public GameScene gameScene;
    public GridPoolGroup poolIcon;
    int TotalIcon;
    bool instaned;
    List<object> listIdIcon = new List<object>();
    float timeDelay = 8;

    public void InitPopup()
    {
        // Every opening restarts the 8-second auto-hide timer.
        timeDelay = 8;
        if (gameScene == null)
        {
            gameScene = (GameScene)FindObjectOfType(typeof(GameScene));
        }
        if (!instaned)
        {
            poolIcon.howToUseCellData(delegate(GameObject go, object data)
            {
                ItemChatIcon item = go.GetComponent<ItemChatIcon>();
                int idIcon = (int)data;
                item.onclick = new CallFunc(ItemClick, idIcon);
                item.Init(idIcon);
            });
            TotalIcon = DatabaseModel.getInstance().dictIconChat.Count;
            // Ids run from -1 to TotalIcon-1, one cell more than dictIconChat has entries; e.g. 20
            // icons give ids -1 to 19, which is 21 cells.
            for (int i = -1; i < TotalIcon; i++)
            {
                listIdIcon.Add(i);
            }
            poolIcon.setAdapter(listIdIcon, true);
            instaned = true;
        }
        else
        {
            poolIcon.scrollToFirst();
        }
    }

    public void ItemClick(object idIcon)
    {
        int id = (int)idIcon;
        // A pick also restarts the auto-hide timer.
        timeDelay = 8;
        if (gameScene)
        {

            // The loop stops at the first player for which isMe() is true and whose chat icon is
            // not enabled. While the local player's icon is still showing, nothing is sent.
            for (int i = 0; i < gameScene.gamecore.lstPlayerId.Count; i++)
            {
                Player currentPly = (Player)gameScene.gamecore.getUnit(gameScene.gamecore.lstPlayerId[i]);
                if (currentPly != null && currentPly.playerControl != null)
                {
                    if (currentPly.playerControl.isMe() && !currentPly.playerControl.chat_icon.enabled)
                    {
                        currentPly.playerControl.showChatIcon(id);
                        Game.GetInstance().sessionBattle.ChatIcon(gameScene.gamecore.lstPlayerId[i], id);
                        break;
                    }
                }
            }
        }
    }
    void Start()
    {

    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            timeDelay -= Time.deltaTime;
            if (timeDelay <= 0)
            {
                Util.hide(gameObject);
            }
        }
    }

    void DestroyIfClickedOutside(GameObject panel)
    {

        if (Input.GetMouseButton(0) && panel.activeSelf && !RectTransformUtility.RectangleContainsScreenPoint(
                panel.GetComponent<RectTransform>(),
                Input.mousePosition,
                Camera.main))
        {
            Util.hide(gameObject);
        }
    }
}
