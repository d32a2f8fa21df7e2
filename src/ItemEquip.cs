/*
 * Drives one skill or item button in the game HUD, showing an icon, a stack count and a cooldown
 * overlay that drains over time. BlockSkill starts a cooldown by storing the duration as both
 * remaining and maximum time. Update then counts it down each frame, keeping the Button disabled
 * while it runs, filling bgrCountdown by the remaining fraction and showing whole seconds left,
 * and re-enables it at zero. setDataSkill and setDataEquip choose the icon; the latter also stores
 * the item id and passes the count to SetStatusEquip.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemEquip : MonoBehaviour
{
    public Image icon;
    public Image bgrCountdown;
    public Text labelNote;
    public Text labelTime;
    public Text labelNumber;
    public SkillModel dataSkill;

    public int idSlot;
    private float timeCountDown;
    private float maxTime;
    private long lastTime;
    private int idItem;
    
    // Use this for initialization
    void Start()
    {
        if (labelNote.text.Equals("Q"))
        {
            labelNote.text = HotKey.key.getKeyCode(HotKeyEnum.SkillHero).ToString();
        }
        else if (labelNote.text.Equals("W"))
        {
            labelNote.text = HotKey.key.getKeyCode(HotKeyEnum.SkillPet).ToString();
        }
        else if (labelNote.text.Equals("R"))
        {
            labelNote.text = HotKey.key.getKeyCode(HotKeyEnum.Revival).ToString();
        }
        labelNote.text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        if (timeCountDown > 0)
        {
            timeCountDown -= Time.deltaTime;
            if (timeCountDown > 0)
            {
                GetComponent<Button>().enabled = false;
                // Example: maxTime 10 with 2.5 s left gives fill 0.25 and label "2", since the int
                // cast truncates.
                bgrCountdown.fillAmount = timeCountDown / maxTime;
                this.labelTime.text = string.Empty + (int)timeCountDown;
            }
            else
            {
                GetComponent<Button>().enabled = true;
                labelTime.text = string.Empty;
                bgrCountdown.fillAmount = 0;
                // Setting exactly 0 stops the outer check from running again and leaves no
                // negative remainder.
                timeCountDown = 0f;
            }
        }
    }

    public void setDataSkill(SkillModel data)
    {
        dataSkill = data;
        icon.sprite = Util.createSpriteSkill(dataSkill.type, data.id, 1);
        icon.color = Color.white;
    }
    public void setDataEquip(int idItem, int numb)
    {
        this.idItem = idItem;
        icon.sprite = Util.createSpriteSkill(SkillModel.ITEM_EQUIP, idItem, 0);
        icon.color = Color.white;
        SetStatusEquip(numb);
    }

    public int getIdEquip()
    {
        return this.idItem;
    }

    public void SetStatusEquip(int numb)
    {
        // A zero count disables and hides the slot, but the count label is still written.
        if (numb == 0)
        {
            GetComponent<Button>().enabled = false;
            Util.hide(gameObject);
        }
        labelNumber.text = string.Empty + numb;
    }
    
    public void BlockSkill(float timeCount, int type)
    {
        // A zero duration ends any running cooldown at once, restoring the same state Update sets
        // when time runs out.
        if (timeCount != 0)
        {
            lastTime = System.DateTime.Now.Ticks;
            this.timeCountDown = timeCount;
            labelTime.text = string.Empty + (int)timeCountDown;
            maxTime = timeCountDown;
        }
        else
        {
            GetComponent<Button>().enabled = true; 
            labelTime.text = string.Empty;
            bgrCountdown.fillAmount = 0;
            this.timeCountDown = 0f;
        }

    }

    public void useItem(int index)
    {
        // Finds the object named Script on every call, so it must exist in the active scene.
        GameObject.Find("Script").GetComponent<GameScene>().useItem(index);
    }

    public void selectItem()
    {
    }
}
