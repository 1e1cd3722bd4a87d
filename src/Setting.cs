/*
 * Restores the saved music, sound and language choices into groups of UI toggles when the settings
 * screen wakes, and writes a new choice back to PlayerPrefs when the player switches a toggle.
 * Each array index stands for one saved value, and the handlers find the firing toggle through
 * UIToggle.current and match it by name.
 */
using UnityEngine;

public class Setting : MonoBehaviour {

    /// <summary>
    /// Index 0 is music on (saved as 2) and index 1 music off (saved as 1); both slots must be
    /// assigned because they are indexed directly.
    /// </summary>
    public UIToggle[] toggleMusic;
    /// <summary>
    /// Index 0 pairs with SoundManager.SOUND_ON and index 1 with SOUND_OFF.
    /// </summary>
    public UIToggle[] toggleSound;
    /// <summary>
    /// Indices 0 to 3 stand for VN, EN, RU and CN, in the same order when restoring and saving.
    /// </summary>
    public UIToggle[] toggleLanguage;

    // Use this for initialization
    void Awake () {
	    // Awake runs before any Start in the scene, so each startsActive flag is in place before
	    // the toggles' own Start runs.
	    SetSetting();
    }

    void Start () {
        
    }

    private void SetSetting()
    {
        SetMusic();
        SetSound();
        SetLanguage();
    }

    private void SetMusic()
    {
        // GetInt gives 0 for a key never saved, which matches neither branch, so no music toggle
        // is preset on a first run.
        int musicState = PlayerPrefs.GetInt("StateMusic");
        if (musicState == 2)// on
        {
            toggleMusic[0].startsActive = true;
        }
        else if (musicState == 1)
        {
            toggleMusic[1].startsActive = true;
        }
    }

    private void SetSound()
    {
        int soundState = PlayerPrefs.GetInt("StateSound");
        SoundManager.SoundConfig();
        // A value equal to neither constant presets no sound toggle.
        if (soundState == SoundManager.SOUND_ON)
        {
            toggleSound[0].startsActive = true;
        }
        else if (soundState == SoundManager.SOUND_OFF)
        {
            toggleSound[1].startsActive = true;
        }
    }

    private void SetLanguage()
    {
        // A missing key, or any code other than the four listed, presets no language toggle.
        string languageSave = PlayerPrefs.GetString("language");
        if (languageSave == "VN")
        {
            toggleLanguage[0].startsActive = true;
        }
        else if (languageSave == "EN")
        {
            toggleLanguage[1].startsActive = true;
        }
        else if (languageSave == "RU")
        {
            toggleLanguage[2].startsActive = true;
        }
        else if (languageSave == "CN")
        {
            toggleLanguage[3].startsActive = true;
        }
    }

    public void OnChangeValueToggleMusic()
    {
        // Only a toggle that has just become true is acted on, and it is matched to a slot by
        // name, so the toggles need distinct names or the first slot wins.
        if(UIToggle.current.value == true && UIToggle.current.name.Equals(toggleMusic[0].name))
        {
            // Writes and refreshes music only when the saved state differs, so a repeat event for
            // the current choice does nothing.
            if (PlayerPrefs.GetInt("StateMusic") != 2)
            {
                PlayerPrefs.SetInt("StateMusic", 2);
                Debug.Log("Music On");
                BackgroundMusic.Instance.setMusic();
            }            
        }
        else if(UIToggle.current.value == true && UIToggle.current.name.Equals(toggleMusic[1].name))
        {
            if (PlayerPrefs.GetInt("StateMusic") != 1)
            {
                PlayerPrefs.SetInt("StateMusic", 1);
                Debug.Log("Music Off");
                BackgroundMusic.Instance.setMusic();
            }                
        }
        // Saves on every call, even when nothing changed.
        PlayerPrefs.Save();
    }

    public void OnChangeValueToggleSound()
    {
        if(UIToggle.current.value == true && UIToggle.current.name.Equals(toggleSound[0].name))
        {
            // SoundConfig is called only on a real change, after the new value is stored.
            if (PlayerPrefs.GetInt("StateSound") != SoundManager.SOUND_ON)
            {
                Debug.Log("Sound On");
                PlayerPrefs.SetInt("StateSound", SoundManager.SOUND_ON);
                SoundManager.SoundConfig();
            }
        }
        else if(UIToggle.current.value == true && UIToggle.current.name.Equals(toggleSound[1].name))
        {
            if (PlayerPrefs.GetInt("StateSound") != SoundManager.SOUND_OFF)
            {
                Debug.Log("Sound Off");
                PlayerPrefs.SetInt("StateSound", SoundManager.SOUND_OFF);
                SoundManager.SoundConfig();
            }
                
        }
        PlayerPrefs.Save();
    }

    public void OnChangeValueToggleLanguage()
    {
        // Unlike music and sound, the language is written and applied on every selection, even if
        // already current.
        if (UIToggle.current.value == true && UIToggle.current.name.Equals(toggleLanguage[0].name))
        {
            Debug.Log("choose language VN");
            PlayerPrefs.SetString("language", "VN");
            // The PlayerPrefs copy above is what SetLanguage reads when the screen next wakes.
            Localization.language = "VN";
        }
        else if (UIToggle.current.value == true && UIToggle.current.name.Equals(toggleLanguage[1].name))
        {
            Debug.Log("choose language EN");
            PlayerPrefs.SetString("language", "EN");
            Localization.language = "EN";
        }
        else if (UIToggle.current.value == true && UIToggle.current.name.Equals(toggleLanguage[2].name))
        {
            Debug.Log("choose language RU");
            PlayerPrefs.SetString("language", "RU");
            Localization.language = "RU";
        }
        else if (UIToggle.current.value == true && UIToggle.current.name.Equals(toggleLanguage[3].name))
        {
            Debug.Log("choose language CN");
            PlayerPrefs.SetString("language", "CN");
            Localization.language = "CN";
        }
        PlayerPrefs.Save();
    }
}
