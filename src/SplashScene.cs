/*
 * Picks the UI language at scene start, saving its short code, switching the localization
 * language, pointing the login request at a matching host and showing the matching logo. Each case
 * writes all of these settings together, so they stay consistent for later scenes.
 */
using UnityEngine;
using I2.Loc;

public class SplashScene : MonoBehaviour
{
    public GameObject logo_vn, logo_en;
    void Start()
    {
        int language = PlayerPrefs.GetInt("Language", 1);
        language = 0;
        switch(language)
        {
            case 0:
                string langVi = "Vietnamese";
                UserModel.getInstance().mSave.language = "vi";
                // When the localization data lacks the language, the current one is kept, while
                // the saved code and server are still set.
                if(LocalizationManager.HasLanguage(langVi))
                {
                    LocalizationManager.CurrentLanguage = langVi;
                }
                GGHttpRequest.getInstance().SERVER_LOGIN = "http://api-vn.game.example:9010/";
                Util.hide(logo_en);
                Util.show(logo_vn);
                break;
            case 1:
                string langEn = "English";
                UserModel.getInstance().mSave.language = "en";
                if (LocalizationManager.HasLanguage(langEn))
                {
                    LocalizationManager.CurrentLanguage = langEn;
                }
                GGHttpRequest.getInstance().SERVER_LOGIN = "http://api.game.example:9010/";
                Util.show(logo_en);
                Util.hide(logo_vn);
                break;
            case 2:
                string langChina = "Chinese";
                UserModel.getInstance().mSave.language = "cn";
                if (LocalizationManager.HasLanguage(langChina))
                {
                    LocalizationManager.CurrentLanguage = langChina;
                }
                GGHttpRequest.getInstance().SERVER_LOGIN = "http://api.game.example:9010/";
                Util.hide(logo_en);
                // The Chinese case shows neither logo.
                Util.hide(logo_vn);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
