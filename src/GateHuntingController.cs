/*
 * Renders one hunting gate cell: its level, its gold reward and a join button whose label is a
 * level lock message, an mm/ss countdown or the enter text. Init fills the cell from a
 * GateHuntingModel, and Update ticks the countdown down each frame. JoinClick either joins the
 * gate's level or offers to pay the gate fee to skip the wait.
 */
using UnityEngine;
using UnityEngine.UI;

public class GateHuntingController : MonoBehaviour 
{
    public     Text    level_txt;
    public     Text    level_Required_txt;
    public     Text    goldReward_txt;
    public     Image   spritesJoinBtn;

    /// <summary>
    /// Optional row callback; Init only overwrites it when a new one is passed, so a cell
    /// initialised again without one keeps the previous callback.
    /// </summary>
    private     CallFunc        onclickCB;
    private     TimeStruct      timeCountDown;
    private GateHuntingModel dataGate;

    public void Init(GateHuntingModel data, CallFunc onclick = null)
    {
        this.dataGate = data;
        // Reset first so a locked gate never keeps a countdown from an earlier fill.
        this.timeCountDown = 0;
        level_txt.text = data.level.ToString();

        // Integer division truncates: 2500 shows as "2K" and 999 shows as "999".
        if(data.goldReward/1000 > 0)
        {
            goldReward_txt.text = data.goldReward/1000 + "K";
        }
        else
        {
            goldReward_txt.text = data.goldReward.ToString();
        }

        // Only gates within the player's level get the active sprite, an enabled button and the
        // model's countdown.
        if(UserModel.getInstance().mLevel.currLevel >= data.levelRequired)
        {
            this.timeCountDown = data.countDown;
            level_Required_txt.GetComponentInParent<Image>().sprite = Util.createSprite("Images/Common/Button/btn_type1_1");
            level_Required_txt.GetComponentInParent<Button>().enabled = true;

            if (this.timeCountDown <= 0)
            {
                string content = I2.Loc.ScriptLocalization.Vao;
                level_Required_txt.text = content;
            }
            else if (this.timeCountDown > 0)
            {
                level_Required_txt.text = Timer.calculatingTimeDisplay(this.timeCountDown.time, "mm/ss");
            }
        }
        else
        {
            level_Required_txt.GetComponentInParent<Image>().sprite = Util.createSprite("Images/Common/Button/btn_type1_2");
            string content = I2.Loc.ScriptLocalization.Capdo1;
            level_Required_txt.text = content + data.levelRequired;
            level_Required_txt.GetComponentInParent<Button>().enabled = false;
        }
        
        if(onclick != null)
        {
            this.onclickCB = onclick;
        }
    }

    public void ItemClick()
    {
        if(onclickCB != null)
        {
            onclickCB.execute();
        }
    }

    public void JoinClick()
    {
        // With no wait left the gate is joined directly; otherwise the confirm shows the fee in
        // green and, on OK, asks the session to skip the wait.
        if(this.timeCountDown <= 0)
        {
            Game.GetInstance().session.JoinHunting(this.dataGate.level);
        }
        else
        {
            string contentOne   = I2.Loc.ScriptLocalization.Banmuonchoingay;
            string contentTwo   = I2.Loc.ScriptLocalization.Kimcuongkhong;
            string btOk   = I2.Loc.ScriptLocalization.Dongy;
            string btCancel   = I2.Loc.ScriptLocalization.Dong;
            Util.ShowConfirm(contentOne+Util.StringColor(this.dataGate.fee.ToString(), "#00b939")+contentTwo,
                new CallFunc(delegate ()
                {
                    Game.GetInstance().session.SkipWaittingHunting();
                }),
                null, btOk, btCancel);
        }
    }

    // Use this for initialization
    void Start () 
    {

    }

    // Update is called once per frame
    void Update () 
    {
        if (timeCountDown > 0)
        {
            // Elapsed time comes from the countdown's own timeNow stamp; nothing changes on frames
            // where it reports zero.
            long timePass = Timer.calculatingTimePass(timeCountDown.timeNow);
            if (timePass > 0)
            {
                timeCountDown -= timePass;
                level_Required_txt.text = Timer.calculatingTimeDisplay(timeCountDown.time, "mm/ss");
                if(timeCountDown <= 0)
                {
                    // Clamped to zero so a negative remainder does not keep the timer running or
                    // block joining.
                    this.timeCountDown = 0;
                    string content = I2.Loc.ScriptLocalization.Vao;
                    level_Required_txt.text = content;
                }
            }
        }
    }
}
