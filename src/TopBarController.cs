/*
 * Top bar showing the player's currencies and resources. Start hides or shows panels according to
 * the scene type, and Update rebuilds the text of each panel that is still active from the user
 * model every frame. The add buttons request exchange information from the session by type, and
 * the diamond button opens the store panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarController : GameStateListener
{
    public Text goldValue;
    public Text gemValue;
    public Text staminaValue;
    public Text starValue;
    public Text atomicValue;
    public SCENE_ENUM type;

    public GameObject gemPanel;
    public GameObject goldPanel;
    public GameObject staminaPanel;
    public GameObject atomicPanel;
    public GameObject starPanel;

    // Use this for initialization
    void Start()
    {
        // Home and room scenes hide only the star panel; lucky spin hides stamina and shows stars;
        // upgrade and shop hide stamina. Any other scene type keeps the panels as they were set in
        // the scene.
        switch (type)
        {
            case SCENE_ENUM.HomeScene:
                Util.hide(starPanel);
                break;
            case SCENE_ENUM.RoomScene:
                Util.hide(starPanel);
                break;
            case SCENE_ENUM.LuckySpinScene:
                Util.hide(staminaPanel);
                Util.show(starPanel);
                break;
            case SCENE_ENUM.UpgradeBoomScene:
                Util.hide(staminaPanel);
                break;
            case SCENE_ENUM.ShopScene:
                Util.hide(staminaPanel);
                break;

        }
    }
    // Update is called once per frame
    void Update()
    {
        // Hidden panels are skipped, so only visible values are refreshed each frame.
        if (goldPanel.activeSelf)
        {
            goldValue.text = UserModel.getInstance().getGold() + "";
        }
        if (gemPanel.activeSelf)
        {
            gemValue.text = UserModel.getInstance().getGem() + "";
        }
        if (staminaPanel.activeSelf)
        {
            // calculateTime runs before count and timeCountDown are read, each frame.
            UserModel.getInstance().mStamina.calculateTime();
            // With stamina left it shows count/max, e.g. 3/5; at zero it shows timeCountDown
            // formatted with the mm/ss pattern.
            if (UserModel.getInstance().mStamina.count > 0)
            {
                staminaValue.text = UserModel.getInstance().mStamina.count + "/" + UserModel.getInstance().mStamina.max;
            }
            else
            {
                staminaValue.text = Timer.calculatingTimeDisplay(UserModel.getInstance().mStamina.timeCountDown, "mm/ss", string.Empty, string.Empty, string.Empty);
            }

        }
        if (starPanel.activeSelf)
        {
            starValue.text = UserModel.getInstance().starLucky.ToString();
        }
        if (atomicPanel.activeSelf)
        {
            atomicValue.text = UserModel.getInstance().atomic.getAtomic().ToString();
        }

    }
    public void StaminaAddClick()
    {
        // The enum value is cast to int for the session request; the gold and atomic buttons
        // differ only in that value.
        Game.GetInstance().session.GetInfoExchange((int)AddType.TYPE_STAMINA);
    }
    public void GoldAddClick()
    {
        Game.GetInstance().session.GetInfoExchange((int)AddType.TYPE_GOLD);
    }

    public void BuyAtomic()
    {
        Game.GetInstance().session.GetInfoExchange((int)AddType.TYPE_ATOMIC);
    }

    public void DiamondAddClick()
    {
        // Opens the store panel directly instead of sending an exchange request.
        StoreAndBenefit.showYourSelf(StoreAndBenefit.PANEL_STORE);
    }

}
