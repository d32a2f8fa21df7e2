/*
 * Lets the player pick a first character, boy or girl, and a name, then moves on once the server
 * confirms. charClick and fillData show the chosen hero's stat ranges, an avatar preview and which
 * button is active. doneClick checks the name and the choice, sends them and starts a four-second
 * wait. The server's EVENT_GET_FIRST_TIME reply stores the avatar and name in UserModel, clears
 * the wait and closes toward GameSelectScene or GameTutorialScene depending on
 * UserModel.submitting.
 */
using System.Collections.Generic;
using System.Linq;
using com.proto;
using UnityEngine;
using UnityEngine.UI;

public class PopupSelectCharacter : GameStateListener
{
    [SerializeField]
    private CanvasAvatarUI m_CanvasAvatarUI;

    [SerializeField]
    private CharacterIndex m_IdxBomb;
    [SerializeField]
    private CharacterIndex m_IdxPower;
    [SerializeField]
    private CharacterIndex m_IdxSpeed;

    [SerializeField]
    private Image m_ImgBoy;
    [SerializeField]
    private Image m_ImgGirl;

    [SerializeField]
    private Text m_TxtBoy;
    [SerializeField]
    private Text m_TxtGirl;

    [SerializeField]
    private InputField m_InputField;

    [SerializeField]
    private GameObject m_GoContent;


    /// <summary>
    /// Id of the hero on show; 5 means none is chosen, which is how Start sets it.
    /// </summary>
    private int m_CurrentCharId;
    private string m_CurrentName;

    /// <summary>
    /// Seconds left of the wait after the choice is sent; Update counts it down to 0, and the
    /// server reply resets it.
    /// </summary>
    private float m_TimeDelay;
    private static int CHAR_ID_GIRL = 1;
    private static int CHAR_ID_BOY = 3;
    private static float MAX_TIME_DELAY = 4f;

    /// <summary>
    /// Off-screen position that the panel slides in from and back out to.
    /// </summary>
    private static Vector2 v2_target = new Vector2(0f, 640f);

    public void charClick(string tags)
    {
        if (tags.Equals("boy"))
            fillData(CHAR_ID_BOY);
        else if (tags.Equals("girl"))
            fillData(CHAR_ID_GIRL);
    }

    public void doneClick()
    {
        if (m_TimeDelay > 0)
        {
            string message = I2.Loc.ScriptLocalization.DulieudangxulyChochut;
            Util.ShowToast(message, 2f);
            return;
        }
        m_CurrentName = m_InputField.text;
        if (string.IsNullOrEmpty(m_CurrentName))
        {
            string message = I2.Loc.ScriptLocalization.Tennhanvatkhongdetrong;
            Util.ShowToast(message, 2f);
            return;
        }

        // Start sets id 5 before any button is pressed, so the player must pick the boy or the
        // girl first.
        if (m_CurrentCharId == 5)
        {
            string message = I2.Loc.ScriptLocalization.Banchuachonnhanvat;
            Util.ShowToast(message, 2f);
            return;
        }
        Game.GetInstance().session.SelectFirstCharacter(m_CurrentCharId, m_CurrentName);
        m_TimeDelay = MAX_TIME_DELAY;
    }
    

    private void fillData(int charId)
    {
        m_CurrentCharId = charId;

        // The hero row is read before the branch below, so dataHero must have an entry for every
        // charId passed in, including 5.
        m_IdxBomb.setData(DatabaseModel.getInstance().dataHero[charId].boom_min, DatabaseModel.getInstance().dataHero[charId].boom_max);
        m_IdxPower.setData(DatabaseModel.getInstance().dataHero[charId].length_min, DatabaseModel.getInstance().dataHero[charId].length_max);
        m_IdxSpeed.setData(DatabaseModel.getInstance().dataHero[charId].speed_min, DatabaseModel.getInstance().dataHero[charId].speed_max);

        // A fresh avatar holding fake data plus this hero's character and default avatar index is
        // built only for the preview; UserModel is not touched here.
        PlayerAvatar playerAvatar = new PlayerAvatar();
        playerAvatar.createFakeData();
        playerAvatar.setAvatarIndex(PlayerAvatar.CHARACTER, charId);
        playerAvatar.setAvatarIndex(PlayerAvatar.AVATAR, DatabaseModel.getInstance().dataHero[charId].avatarIdDef);
        m_CanvasAvatarUI.initAvatar(playerAvatar.arrAvatar.ToArray());

        m_CanvasAvatarUI.gameObject.SetActive(true);
        // The chosen button is fully opaque and the other is greyed to half alpha. Any other id
        // greys both buttons, zeros the stats and hides the preview.
        if (charId == CHAR_ID_BOY)
        {
            m_ImgBoy.color = new Color(1f, 1f, 1f, 1f);
            m_TxtBoy.color = new Color(0f, 0f, 0f, 1f);

            m_ImgGirl.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            m_TxtGirl.color = new Color(0f, 0f, 0f, 0.5f);
        }
        else if (charId == CHAR_ID_GIRL)
        {
            m_ImgBoy.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            m_TxtBoy.color = new Color(0f, 0f, 0f, 0.5f);

            m_ImgGirl.color = new Color(1f, 1f, 1f, 1f);
            m_TxtGirl.color = new Color(0f, 0f, 0f, 1f);
        }
        else
        {
            m_ImgBoy.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            m_TxtBoy.color = new Color(0f, 0f, 0f, 0.5f);

            m_ImgGirl.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            m_TxtGirl.color = new Color(0f, 0f, 0f, 0.5f);

            m_IdxBomb.setData(0, 0);
            m_IdxPower.setData(0, 0);
            m_IdxSpeed.setData(0, 0);

            m_CanvasAvatarUI.gameObject.SetActive(false);
        }
    }


    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if (eventId == k2gs.KEvent.EVENT_GET_FIRST_TIME)
        {
            CommonVector vector = parse<CommonVector>(data);
            List<int> lstAvatarIndex = new List<int>();
            // The numbers become the avatar indices and the first string becomes the user name, so
            // the reply must carry at least one string.
            for (int i = 0; i < vector.aNumber.Count; i++)
            {
                lstAvatarIndex.Add((int)vector.aNumber[i]);
            }
            UserModel.getInstance().mAvatar.setData(lstAvatarIndex.ToArray());
            UserModel.getInstance().userName = vector.aString[0];
            m_TimeDelay = 0f;

        	if (UserModel.getInstance().submitting)
	        {
				onClose ("GameSelectScene");
			}
	        else
	        {
				onClose ("GameTutorialScene");
			}
        }
    }

    public void onClose(string scene)
    {
        // The toast does not stop the close; the popup slides out either way.
        if (m_TimeDelay > 0)
        {
            string message = I2.Loc.ScriptLocalization.DulieudangxulyChochut;
            Util.ShowToast(message, 2f);
        }

        //close popup
        StartCoroutine(Util.PopupMove(m_GoContent, v2_target, false, new CallFunc(() =>
        {
            // Destroy takes effect at the end of the frame, so the scene load below still runs; an
            // empty scene name only closes the popup.
            Destroy(gameObject);
            if (!string.IsNullOrEmpty(scene))
                loadScene(scene);
        }), 0.5f));
    }

    void Start()
    {
        m_TxtBoy.text = DatabaseModel.getInstance().dataHero[CHAR_ID_BOY].itemName;
        m_TxtGirl.text = DatabaseModel.getInstance().dataHero[CHAR_ID_GIRL].itemName;
        // Facebook logins get the Facebook profile name as the suggested name; all other logins
        // start with an empty field.
        m_InputField.text = UserModel.getInstance().mSave.loginType == SaveData.LOGIN_FACEBOOk ? FBUtilities.facebook.Name : "";
        fillData(5);

        // The panel is placed off-screen first, so the slide to the centre starts from there.
        m_GoContent.GetComponent<RectTransform>().anchoredPosition = v2_target;
        StartCoroutine(Util.PopupMove(m_GoContent, Vector3.zero, true, null, 0.5f));
    }

    void Update()
    {
        if (m_TimeDelay > 0)
        {
            m_TimeDelay -= Time.deltaTime;
            if (m_TimeDelay <= 0)
                m_TimeDelay = 0;
        }
    }
}
