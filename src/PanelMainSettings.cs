/*
 * Runs a settings panel with brightness, music and sound sliders and a graphics quality radio, and
 * stores them in PlayerPrefs. Awake caches the slider, sprite, radio and animation components from
 * the assigned GameObjects, and the other methods work on that cached set. Each slider has a mute
 * toggle that flips between zero and the last nonzero value. Each also has a change handler that
 * shows a crossed-out sprite at zero and applies music to the menu AudioSource and sound to
 * NGUITools.soundVolume. loadUserPrefs fills the controls from stored values or platform defaults,
 * while saveUserPrefs and saveQualityToPrefs write them back separately.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelMainSettings : MonoBehaviour, PanelGUIInterface
{
    public GameObject SettingsBar;
    public GameObject SettingsIcon;
    public GameObject SettingsName;
    public GameObject GraphicsBar;
    public GameObject GraphicsLow;
    public GameObject GraphicsMedium;
    public GameObject GraphicsHeight;
    public GameObject BrightnessBar;
    public GameObject BrightnessBarSlider;
    public GameObject BrightnessBarSliderFront;
    public GameObject MusicBar;
    public GameObject MusicBarSlider;
    public GameObject MusicBarSliderFront;
    public GameObject SoundBar;
    public GameObject SoundBarSlider;
    public GameObject SoundBarSliderFront;
    public GameObject Cancel;
    public GameObject Ok;
    public GameObject GraphicsRadio;
    public AudioClip clickSound;

    public GameObject DisabledBrightness;
    public GameObject DisabledMusic;
    public GameObject DisabledSound;

    public GameObject MenuSettings;

    //SOUND
    AudioSource audioSource;

    UISprite disabledBrightness;
    UISprite disabledMusic;
    UISprite disabledSound;

    /// <summary>
    /// Holds the GUIAnimation of every widget on the panel, in the order added in Awake; showGUI
    /// forwards to each one.
    /// </summary>
    List<GUIAnimation> animations;

    /// <summary>
    /// Gates the click sound in the three change handlers; it is false from Awake until StartSounds
    /// is called.
    /// </summary>
    bool startSounds;

    UISlider musicSlider;
    UISlider soundSlider;
    UISlider brightnessSlider;

    /// <summary>
    /// Last nonzero value of each slider, which the matching disable toggle restores. Seeded from
    /// the slider in Awake, so a slider that starts at 0 restores to 0 until it is moved.
    /// </summary>
    float lastValueBrightness;
    float lastValueMusic;
    float lastValueSound;

    //graphics radio manager
    ButtonRadioButton graphicsRadio;


    /// <summary>
    /// Every GetComponent result is used without a null check, so each assigned GameObject must
    /// carry the requested component.
    /// </summary>
    void Awake()
    {
        animations = new List<GUIAnimation>();

        animations.Add(SettingsBar.GetComponent<GUIAnimation>());
        animations.Add(SettingsIcon.GetComponent<GUIAnimation>());
        animations.Add(SettingsName.GetComponent<GUIAnimation>());

        animations.Add(GraphicsBar.GetComponent<GUIAnimation>());
        animations.Add(GraphicsLow.GetComponent<GUIAnimation>());
        animations.Add(GraphicsMedium.GetComponent<GUIAnimation>());
        animations.Add(GraphicsHeight.GetComponent<GUIAnimation>());

        animations.Add(BrightnessBar.GetComponent<GUIAnimation>());
        animations.Add(BrightnessBarSlider.GetComponent<GUIAnimation>());
        animations.Add(BrightnessBarSliderFront.GetComponent<GUIAnimation>());

        animations.Add(MusicBar.GetComponent<GUIAnimation>());
        animations.Add(MusicBarSlider.GetComponent<GUIAnimation>());
        animations.Add(MusicBarSliderFront.GetComponent<GUIAnimation>());

        animations.Add(SoundBar.GetComponent<GUIAnimation>());
        animations.Add(SoundBarSlider.GetComponent<GUIAnimation>());
        animations.Add(SoundBarSliderFront.GetComponent<GUIAnimation>());
        animations.Add(Cancel.GetComponent<GUIAnimation>());
        animations.Add(Ok.GetComponent<GUIAnimation>());

        animations.Add(DisabledBrightness.GetComponent<GUIAnimation>());
        animations.Add(DisabledMusic.GetComponent<GUIAnimation>());
        animations.Add(DisabledSound.GetComponent<GUIAnimation>());

        musicSlider = MusicBarSlider.GetComponent<UISlider>();
        soundSlider = SoundBarSlider.GetComponent<UISlider>();
        brightnessSlider = BrightnessBarSlider.GetComponent<UISlider>();

        disabledMusic = DisabledMusic.GetComponent<UISprite>();
        disabledSound = DisabledSound.GetComponent<UISprite>();
        disabledBrightness = DisabledBrightness.GetComponent<UISprite>();

        // Taken after the slider lookups, so the restore values match whatever the sliders hold in
        // the scene.
        lastValueBrightness = brightnessSlider.sliderValue;
        lastValueMusic = musicSlider.sliderValue;
        lastValueSound = soundSlider.sliderValue;

        graphicsRadio = GraphicsRadio.GetComponent<ButtonRadioButton>();

        //ustawianie parametrów dźwięku
        audioSource = this.MenuSettings.GetComponent<AudioSource>();
        startSounds = false;
    }

    //PanelGUIInterface
    public void showGUI(bool show)
    {
        for (int i = 0; i < animations.Count; i++)
        {
            animations[i].showGUI(show);
        }
    }

    /// <summary>
    /// Activates or deactivates all child objects of the panel at once, while showGUI only animates
    /// them.
    /// </summary>
    public void turnPanel(bool on)
    {
        NGUITools.SetActiveChildren(this.gameObject, on);
    }

    //GETTERY
    public float getMusic()
    {
        return musicSlider.sliderValue;
    }
    public float getSound()
    {
        return soundSlider.sliderValue;
    }
    public float getBrightness()
    {
        return brightnessSlider.sliderValue;
    }

    //MUZYKA
    public void disableBrightness()
    {
        // Toggle: a slider at exactly 0 goes back to its remembered value, and any other value
        // drops to 0.
        if (brightnessSlider.sliderValue == 0)
        {
            brightnessSlider.sliderValue = lastValueBrightness;
        }
        else
        {
            brightnessSlider.sliderValue = 0;
        }
        // Called directly so the crossed-out sprite and the remembered value follow the new slider
        // value in the same call.
        OnBrightnessChange();
    }
    public void disableMusic()
    {
        // Example: music at 0.7 drops to 0 and lastValueMusic stays 0.7, because OnMusicChange
        // records only nonzero values, so a second call restores 0.7.
        if (musicSlider.sliderValue == 0)
        {
            musicSlider.sliderValue = lastValueMusic;
        }
        else
        {
            musicSlider.sliderValue = 0;
        }
        OnMusicChange();
    }
    public void disableSound()
    {
        if (soundSlider.sliderValue == 0)
        {
            soundSlider.sliderValue = lastValueSound;
        }
        else
        {
            soundSlider.sliderValue = 0;
        }
        OnSoundChange();
    }
    /// <summary>
    /// Shows DisabledMusic fully opaque at 0 and hides it otherwise, remembering any nonzero value
    /// for disableMusic, then uses the slider value directly as the AudioSource volume.
    /// </summary>
    public void OnMusicChange()
    {
        if (musicSlider.sliderValue == 0)
        {
            disabledMusic.alpha = 1;
        }
        else
        {
            disabledMusic.alpha = 0;
            lastValueMusic = musicSlider.sliderValue;
        }
        // Stays silent until StartSounds has been called, so setup and loading produce no clicks.
        if (startSounds) NGUITools.PlaySound(clickSound);
        audioSource.volume = musicSlider.sliderValue;
    }
    /// <summary>
    /// Follows the same rules as OnMusicChange, but writes the value to NGUITools.soundVolume, and
    /// does so before the click plays.
    /// </summary>
    public void OnSoundChange()
    {
        if (soundSlider.sliderValue == 0)
        {
            disabledSound.alpha = 1;
        }
        else
        {
            disabledSound.alpha = 0;
            lastValueSound = soundSlider.sliderValue;
        }
        NGUITools.soundVolume = soundSlider.sliderValue;
        if (startSounds) NGUITools.PlaySound(clickSound);
    }
    /// <summary>
    /// Only updates the indicator sprite and the remembered value; nothing here applies brightness,
    /// and callers read it through getBrightness.
    /// </summary>
    public void OnBrightnessChange()
    {
        if (brightnessSlider.sliderValue == 0)
        {
            disabledBrightness.alpha = 1;
        }
        else
        {
            disabledBrightness.alpha = 0;
            lastValueBrightness = brightnessSlider.sliderValue;
        }
        if (startSounds) NGUITools.PlaySound(clickSound);
    }


    //GRAPHICS QUALITY

    public string getQualityString()
    {
        return graphicsRadio.getCurrentRadio();
    }
    public int getQuality()
    {
        return getQualityFromString(graphicsRadio.getCurrentRadio());
    }
    /// <summary>
    /// Maps a radio label to a quality level: Low, Medium and anything else give 1, 2 and 3, or 0,
    /// 1 and 2 on WP8Player. An unknown label, including null, falls to the default branch and gets
    /// the highest level.
    /// </summary>
    public int getQualityFromString(string quality)
    {
        int aktInt;
        switch (quality)
        {
            case "Low":
                if (Application.platform == RuntimePlatform.WP8Player)
                    aktInt = 0;
                else
                    aktInt = 1;
                break;

            case "Medium":
                if (Application.platform == RuntimePlatform.WP8Player)
                    aktInt = 1;
                else
                    aktInt = 2;
                break;

            default:
                if (Application.platform == RuntimePlatform.WP8Player)
                    aktInt = 2;
                else
                    aktInt = 3;
                break;
        }
        return aktInt;
    }
    /// <summary>
    /// Reverses getQualityFromString for the same platform. Off WP8, 1, 2 and 3 give Low, Medium
    /// and High, and 0 also gives Low. On WP8, 0, 1 and 2 give Low, Medium and High. Any value
    /// above 2, or below 0, gives High.
    /// </summary>
    public string getQualityStringFromInt(int lvl)
    {
        if (lvl == 0)
        {
            return "Low";
        }
        else if (lvl == 1)
        {
            if (Application.platform == RuntimePlatform.WP8Player)
                return "Medium";
            else
                return "Low";
        }
        else if (lvl == 2)
        {
            if (Application.platform == RuntimePlatform.WP8Player)
                return "High";
            else
                return "Medium";
        }
        else
        {
            return "High";
        }
    }

    //SOUND
    public void StartSounds()
    {
        startSounds = true;
    }

    public void loadUserPrefs()
    {
        // These defaults apply when a key is absent: brightness 0.5, full sound and music, and Low
        // graphics, except Medium on Android, and on iPhone High above 1000 pixels wide or else
        // Medium.
        float brightness = 0.5f;
        float sound = 1;
        float music = 1;
        string graphicsValueString = "Low";

        //ustawianie grafikow
        if (Application.platform == RuntimePlatform.Android)
        {
            graphicsValueString = "Medium";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Screen.width > 1000) graphicsValueString = "High";
            else graphicsValueString = "Medium";
        }

        //czytanie z PlayerPrefs
        if (PlayerPrefs.HasKey("MAIN_SETTINGS_Brightness"))
        {
            brightness = PlayerPrefs.GetFloat("MAIN_SETTINGS_Brightness");
        }
        if (PlayerPrefs.HasKey("MAIN_SETTINGS_Sounds"))
        {
            sound = PlayerPrefs.GetFloat("MAIN_SETTINGS_Sounds");
        }
        if (PlayerPrefs.HasKey("MAIN_SETTINGS_Music"))
        {
            music = PlayerPrefs.GetFloat("MAIN_SETTINGS_Music");
        }
        if (PlayerPrefs.HasKey("MAIN_SETTINGS_GraphicsInt"))
        {
            // When a level is stored, it replaces the platform default.
            graphicsValueString = getQualityStringFromInt(PlayerPrefs.GetInt("MAIN_SETTINGS_GraphicsInt", 1));
        }
        else
        {
            // With no stored level, the platform default is written back as an int, so later loads
            // take the branch above. Example: an iPhone 1136 pixels wide picks High, stored as 3.
            PlayerPrefs.SetInt("MAIN_SETTINGS_GraphicsInt", getQualityFromString(graphicsValueString));
        }

        //ustawianie
        graphicsRadio.setCurrentRadio(graphicsValueString);

        // Brightness only sets the slider; sound and music are also pushed straight to their audio
        // outputs here rather than through the change handlers.
        brightnessSlider.sliderValue = brightness;
        soundSlider.sliderValue = sound;
        NGUITools.soundVolume = sound;
        musicSlider.sliderValue = music;
        audioSource.volume = music;        
    }

    /// <summary>
    /// Stores the three slider values but not graphics quality, which saveQualityToPrefs handles.
    /// </summary>
    public void saveUserPrefs()
    {
        PlayerPrefs.SetFloat("MAIN_SETTINGS_Brightness", brightnessSlider.sliderValue);
        PlayerPrefs.SetFloat("MAIN_SETTINGS_Sounds", soundSlider.sliderValue);
        PlayerPrefs.SetFloat("MAIN_SETTINGS_Music", musicSlider.sliderValue);
    }
    public void saveQualityToPrefs()
    {
        // Writes the current label as a level index using the same platform mapping that
        // loadUserPrefs reads back through getQualityStringFromInt.
        PlayerPrefs.SetInt("MAIN_SETTINGS_GraphicsInt", getQualityFromString(graphicsRadio.getCurrentRadio()));
    }
}
