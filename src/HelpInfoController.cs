/*
 * Fills a help popup's rows with the player's id, saved udid, contact values and build label, then
 * scales its content in and out with a sound. Init must run before the popup is seen: it writes
 * each row's second child Text, shows the id row only for a nonzero id, and shows the three social
 * rows only when the current language is Vietnamese. Close scales the content to zero over 0.4 s
 * and then hides the whole object, while the copy and open-link methods reuse the same stored
 * values the rows display.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;

public class HelpInfoController : MonoBehaviour
{
    public GameObject userId, udid, email, facebook, fanpage, website, buildv;
    public GameObject   content;

    private string vEmail = "info@game.example";
    private string vFb = "http://fb.com/groups/gamecommunity";
    private string vFanpage = "http://fb.com/gamefanpage";
    private string vWebsite = "http://www.game.example/";

    public void Init()
    {
        // A zero id hides the row, so the value CopyUserId copies is only displayed when nonzero.
        if (UserModel.getInstance().userId == 0)
        {
            Util.hide(userId);
        }
        else
        {
            Util.show(userId);
            userId.transform.GetChild(1).GetComponent<Text>().text = UserModel.getInstance().userId.ToString();
        }
        // The row shows the saved udid, which CopyUDID also copies.
        udid.transform.GetChild(1).GetComponent<Text>().text = UserModel.getInstance().mSave.udid;
        email.transform.GetChild(1).GetComponent<Text>().text = vEmail;
        facebook.transform.GetChild(1).GetComponent<Text>().text = vFb;
        fanpage.transform.GetChild(1).GetComponent<Text>().text = vFanpage;
        website.transform.GetChild(1).GetComponent<Text>().text = vWebsite;
        buildv.transform.GetChild(1).GetComponent<Text>().text = "1.4.9";
        if(LocalizationManager.CurrentLanguage == "Vietnamese")
        {
            Util.show(facebook);
            Util.show(fanpage);
            Util.show(website);
        }
        else
        {
            Util.hide(facebook);
            Util.hide(fanpage);
            Util.hide(website);
        }

        StartCoroutine(PopupShow());
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator PopupShow()
    {
        GGSoundManager.getInstance().playSFX("alert", false);
        // The tiny wait moves the scale-in to a later frame, after the sound has started.
        yield return new WaitForSeconds(0.001f);
        Util.ScaleGameObject(content, Vector3.one, 0.4f, GoEaseType.BackOut);
        
    }
    IEnumerator PopupHide()
    {
        GGSoundManager.getInstance().playSFX("alert", false);
        Util.ScaleGameObject(content, Vector3.zero, 0.4f, GoEaseType.BackIn);
        // Waiting the full 0.4 s tween length lets the BackIn shrink finish before the object is
        // hidden.
        yield return new WaitForSeconds(0.4f);
        Util.hide(gameObject);
    }
    public void Close()
    {
        StartCoroutine(PopupHide());
    }
    public void CopyUDID()
    {
        Util.ShowToast("Copied UDID!",2.0f);
        UniClipboard.SetText(UserModel.getInstance().mSave.udid);
    }
    public void CopyUserId()
    {
        Util.ShowToast("Copied User Id!", 2.0f);
        UniClipboard.SetText(UserModel.getInstance().userId.ToString());
    }
    public void WebsiteOpenLink()
    {
        Application.OpenURL(vWebsite);
    }
    public void FanpageOpenLink()
    {
        Application.OpenURL(vFanpage);
    }
    public void FbGroupOpenLink()
    {
        Application.OpenURL(vFb);
    }
}
