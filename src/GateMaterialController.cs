/*
 * Renders one material gate cell: its level, its toxicity value, one rank icon per material in the
 * model, and a join button that is either locked by player level or counts down in mm/ss. Init
 * rebuilds the icons and the button state, and Update ticks the countdown. JoinClick joins the
 * gate or offers to pay the fee to skip the wait, and InfoToxic shows a tooltip about the poison
 * damage. Both Init and CreateRankMaterial derive material ids from element type and rank with the
 * same formula.
 */
using UnityEngine;
using UnityEngine.UI;

public class GateMaterialController : MonoBehaviour 
{
    public     Text    level_txt;
    public     Text    level_Required_txt;
    public     Text    toxic_txt;
    public     Image   spritesJoinBtn;
    public     Transform iconPanel;

    private GateMaterialModel dataGate;
    private Object                  objPreIconMaterial;
    private     TimeStruct          timeCountDown;

    public void Init(GateMaterialModel data)
    {
        this.dataGate = data;
        this.timeCountDown = 0;
        level_txt.text = data.level.ToString();
        toxic_txt.text = data.toxic.ToString();
        
        // Destroy is deferred to the end of the frame, so the old icons briefly coexist with the
        // new ones added below.
        foreach (Transform child in iconPanel)
        {
            Destroy(child.gameObject);
        }

        objPreIconMaterial     = Util.createPrefab("Prefabs/ActionScene/ItemRankMaterial");

        for (int i = 0; i < data.idIconMaterial.Count; i++)
        {
            GameObject item     = Instantiate(objPreIconMaterial) as GameObject;
            item.transform.SetParent(iconPanel);
            item.transform.localScale = Vector3.one;

            // The material id from element type t and rank r is t*r + (t-1)*(5-r): t=2, r=3 gives
            // 6 + 1*2 = 8, and t=1 gives r itself.
            int idMaterial = data.typeElement * data.idIconMaterial[i] + (data.typeElement - 1)*(5 - data.idIconMaterial[i]);
            item.GetComponent<ItemRankMaterialAction>().initData(idMaterial, data.idIconMaterial[i]);
        }

        if(UserModel.getInstance().mLevel.currLevel >= data.levelRequired)
        {
            // The countdown is only kept for gates the player may enter; locked gates stay at zero
            // and Update ignores them.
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
    }

    public void JoinClick()
    {
        // Same rule as the hunting gate: with no wait left it joins at this gate's level, and with
        // a wait it asks to pay the fee to skip it.
        if(this.timeCountDown <= 0)
        {
            Game.GetInstance().session.JoinMaterial(this.dataGate.level);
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
                    Game.GetInstance().session.SkipWaittingMaterial();
                }),
                null, btOk, btCancel);
        }
    }

    public void InfoToxic()
    {
        string title = I2.Loc.ScriptLocalization.Chatdoc;
        string seconds = I2.Loc.ScriptLocalization.Seconds;
        string content = I2.Loc.ScriptLocalization.Nguoichoibitrungdoc;
        string content1 = I2.Loc.ScriptLocalization.Satthuongchatdocgayra;
        // The tooltip appears at this cell's position, with the literal 5 and the gate's toxic
        // value coloured green.
        ToolTipSkill.showYourSelf(this.transform.position,
            title, content + Util.StringColor("5", "#66D12D") + seconds + "\n" + content1 + Util.StringColor(" " + dataGate.toxic, "#66D12D"));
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
            long timePass = Timer.calculatingTimePass(timeCountDown.timeNow);
            if (timePass > 0)
            {
                // Elapsed time is subtracted and the label redrawn; once the remainder reaches
                // zero or below it is clamped and the enter label comes back.
                timeCountDown -= timePass;
                level_Required_txt.text = Timer.calculatingTimeDisplay(timeCountDown.time, "mm/ss");
                if(timeCountDown <= 0)
                {
                    this.timeCountDown = 0;
                    string content = I2.Loc.ScriptLocalization.Vao;
                    level_Required_txt.text = content;
                }
            }
        }
    }

    Sprite CreateRankMaterial(int rank, int typeElement)
    {
        Sprite icon = null;

        // Rank 0 is treated as rank 1 before the id is computed.
        if(rank == 0)
        {
            rank = 1;
        }

        int idMaterial = typeElement * rank + (typeElement - 1)*(5 - rank);
        // With typeElement 2 and rank 0 this loads Pack/Material/material_6, since 2*1 + 1*4 = 6.
        string materialName = "material_" + idMaterial;
        
        icon = Util.createSprite("Pack/Material/"+materialName);

        return icon;
    }
}
