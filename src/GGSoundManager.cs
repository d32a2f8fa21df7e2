using UnityEngine;

/// <summary>
/// Music and sound effects, on the object "GGSoundManager" (prefab Prefabs/Common/GGSoundManager),
/// kept across scenes. Clips come from Resources "Sounds/NAME"; there is no audio device here, so it
/// keeps what is playing. The on/off settings are kept in PlayerPrefs.
/// </summary>
public class GGSoundManager : MonoBehaviour
{
    static GGSoundManager instance;

    public int isSFXOn = 1;
    public int isMusicOn = 1;

    public string currentMusic;
    public AudioClip musicClip;
    public bool musicPlaying;
    public AudioClip sfxClip;
    public bool sfxLoop;

    public static GGSoundManager getInstance()
    {
        if (instance == null)
        {
            new GameObject("GGSoundManager").AddComponent<GGSoundManager>();
        }
        return instance;
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        isSFXOn = PlayerPrefs.GetInt("SoundSFX", 1);
        isMusicOn = PlayerPrefs.GetInt("SoundMusic", 1);
    }

    public void playMusic(string name)
    {
        if (name != currentMusic)
        {
            currentMusic = name;
            musicClip = Util.createAudioClip("Sounds/" + name);
        }
        musicPlaying = isMusicOn == 1;
    }

    public void resumeMusic()
    {
        musicPlaying = isMusicOn == 1 && currentMusic != null;
    }

    public void playSFX(string name, bool loop = false)
    {
        if (isSFXOn != 1)
        {
            return;
        }
        sfxClip = Util.createAudioClip("Sounds/" + name);
        sfxLoop = loop;
    }

    public void onOffSFX()
    {
        isSFXOn = 1 - isSFXOn;
        PlayerPrefs.SetInt("SoundSFX", isSFXOn);
    }

    public void onOffMusic()
    {
        isMusicOn = 1 - isMusicOn;
        PlayerPrefs.SetInt("SoundMusic", isMusicOn);
        if (isMusicOn == 1)
        {
            resumeMusic();
        }
        else
        {
            musicPlaying = false;
        }
    }
}
