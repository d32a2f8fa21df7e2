using UnityEngine;

/// <summary>
/// Tutorial hints: each place (initGuideScene key) has one hint, shown the first time only; none
/// once GUIDE_ALL_DONE is set (a player who has a character). Done flags are kept in PlayerPrefs.
/// </summary>
public class GuideManager
{
    public const int GUIDE_ALL_DONE = 0;

    // guide id = index; 0 is GUIDE_ALL_DONE
    static readonly string[] GUIDE_SCENES = { "", "GameSelectScene", "JoyStick", "BossScene", "PopupEquip", "Tab_Pet", "EndEquipPetDone", "EquipPetShow" };

    static GuideManager instance;

    public static GuideManager getInstance()
    {
        if (instance == null)
        {
            instance = new GuideManager();
        }
        return instance;
    }

    public void initGuideScene(string key)
    {
        int id = System.Array.IndexOf(GUIDE_SCENES, key);
        if (id <= 0 || getGuide(GUIDE_ALL_DONE) || getGuide(id))
        {
            return;
        }
        Debug.Log("Guide: " + key);
        setGuideDone(id);
    }

    public bool getGuide(int id)
    {
        return PlayerPrefs.GetInt("Guide#" + id, 0) == 1;
    }

    public void setGuideDone(int id)
    {
        PlayerPrefs.SetInt("Guide#" + id, 1);
    }
}
