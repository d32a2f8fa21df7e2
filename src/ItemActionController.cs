/*
 * Card for one activity: icon, localised title, a status line and a lock or unlock label.
 * initItemAction stores the model and draws it through FillData. Update keeps the hh/mm/ss
 * countdown of timed actions (world boss, clan war, arena) running and redraws the card once it
 * expires. JoinClick runs the callback supplied by the page.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemActionController : MonoBehaviour
{
    public GameObject iconAction;
    public GameObject infoAction;
    public GameObject lableStatus;
    public GameObject addTimesWar;
    public GameObject joinBtn;
    public Text status_txt;

    private ActionModel data;
    /// <summary>
    /// True when the action is open; only open timed actions tick their countdown.
    /// </summary>
    private bool opened = false;
    private CallFunc ItemClick;
    public Text Title;

    public void initItemAction(ActionModel model, CallFunc onClick = null)
    {
        data = model;
        FillData();

        if (onClick != null)
        {
            // Kept only when given, so a card initialised again without a callback keeps its old
            // one.
            ItemClick = (CallFunc) onClick;
        }
    }

    private void FillData()
    {
        if (iconAction)
        {
            iconAction.GetComponent<Image>().sprite = Util.createSpriteAction(data.id);
        }

		if (data.id == ActionSceneController.ACTION_HUNTING) {
			Title.text = I2.Loc.ScriptLocalization.Disan;
		} else if (data.id == ActionSceneController.ACTION_WORLD_BOSS) {
			Title.text = I2.Loc.ScriptLocalization.Bossthegioi;
		} else if (data.id == ActionSceneController.ACTION_MATERIAL) {
			Title.text = I2.Loc.ScriptLocalization.TinhthachTitle;
		} else if (data.id == ActionSceneController.ACTION_WAR_CLAN) {
			Title.text = I2.Loc.ScriptLocalization.Clanchien;
		} else if (data.id == ActionSceneController.ACTION_ARENA) {
			Title.text = I2.Loc.ScriptLocalization.Tranhcup;
		}

        // Timed actions show the remaining time while it is positive and the server description
        // otherwise; all other actions always show the description.
        if (data.id == ActionSceneController.ACTION_WORLD_BOSS || data.id == ActionSceneController.ACTION_WAR_CLAN || data.id == ActionSceneController.ACTION_ARENA)
        {
            if (data.timeCountDown > 0)
            {
                status_txt.text = Timer.calculatingTimeDisplay(data.timeCountDown.time, "hh/mm/ss");
            }
            else
            {
                status_txt.text = data.descrStt;
            }
        }
        else
        {
            status_txt.text = data.descrStt;
        }
        
        // Hunting is always treated as open and its label is not touched; other actions are
        // unlocked only when actionStatus is 1.
        if (data.id != ActionSceneController.ACTION_HUNTING)
        {
            if (data.actionStatus == 1)
            {
                opened = true;
                lableStatus.GetComponent<Image>().sprite = Util.createSprite("Images/ActionScene/lable_unlock");
            }
            else
            {
                opened = false;
                lableStatus.GetComponent<Image>().sprite = Util.createSprite("Images/ActionScene/lable_lock");
            }
        }
        else
        {
            opened = true;
        }
        
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (data != null)
        {
            showTimeCountdownBoss();
        }
    }

    private void showTimeCountdownBoss()
    {
        if (data.id == ActionSceneController.ACTION_WORLD_BOSS
            || data.id == ActionSceneController.ACTION_WAR_CLAN
            || data.id == ActionSceneController.ACTION_ARENA)
        {
            if (opened)
            {
                // The countdown is changed in place on the model object, so the ActionModel held
                // by the scene controller also reflects the elapsed time.
                long timePass = Timer.calculatingTimePass(data.timeCountDown.timeNow);

                if (timePass > 0)
                {
                    data.timeCountDown -= timePass;
                    status_txt.text = Timer.calculatingTimeDisplay(data.timeCountDown.time, "hh/mm/ss");

                    // At expiry the action is marked closed and redrawn: the description replaces
                    // the timer, the lock label appears and opened becomes false, which stops
                    // further ticking.
                    if (data.timeCountDown <= 0)
                    {
                        data.timeCountDown = 0;
                        data.actionStatus = 0;
                        FillData();
                    }
                }
            }
        }
    }

    public void InfoClick()
    {
        Debug.Log("ACTION: " + DatabaseModel.getInstance().getTipActionById(data.id).desc);

        // The tooltip's name and description come from the tip table keyed by the action id.
        ToolTipSkill.showYourSelf(this.transform.position,
            DatabaseModel.getInstance().getTipActionById(data.id).name,
            DatabaseModel.getInstance().getTipActionById(data.id).desc);
    }

    public void JoinClick()
    {
        if (ItemClick != null)
        {
            ItemClick.execute();
        }
    }

    public void AddTimesWarClick()
    {
    }
}
