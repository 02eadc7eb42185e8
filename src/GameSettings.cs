/*
 * Runs the settings overlay: brightness, music and sound sliders, theme labels and buttons, all
 * shown or hidden together. Saved levels are read from PlayerPrefs in Start, with defaults of 0.5,
 * 1 and 1 when a key is missing. Each slider's change handler applies its level, shows a disabled
 * overlay at zero, remembers the last nonzero value so the disable buttons can toggle back, and
 * plays a click only while startSounds is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSettings : MonoBehaviour, PanelGUIInterface
{
  public GameObject SettingsBar, SettingsIcon, SettingsName, switchTableTheme, switchBallTheme, BrightnessBar, BrightnessBarSlider,
    BrightnessBarSliderFront, MusicBar, MusicBarSlider, MusicBarSliderFront,
    SoundBar, SoundBarSlider, SoundBarSliderFront, Cancel, Resume, MainMenu;

  public AudioClip clickSound;

  public GameObject DisabledBrightness, DisabledMusic, DisabledSound;

  private UISprite disabledBrightness, disabledMusic, disabledSound;

  private UILabel themeName, ballThemeName;
  private List<GUIAnimation> animations;
  private UISlider musicSlider, soundSlider, brightnessSlider;
  /// <summary>
  /// Last nonzero level of each slider, restored when its disable toggle is pressed again.
  /// </summary>
  private float lastValueBrightness, lastValueMusic, lastValueSound;
  private AudioSource musicSource;
  /// <summary>
  /// Gates the click sound; false until Start has applied the saved values, and switchable through
  /// StartSounds and StopSounds.
  /// </summary>
  private bool startSounds;

  void Awake()
  {
    animations = new List<GUIAnimation>();
    animations.Add(SettingsBar.GetComponent<GUIAnimation>());
    animations.Add(SettingsIcon.GetComponent<GUIAnimation>());
    animations.Add(SettingsName.GetComponent<GUIAnimation>());
    animations.Add(switchTableTheme.GetComponent<GUIAnimation>());
    animations.Add(switchBallTheme.GetComponent<GUIAnimation>());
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
    animations.Add(Resume.GetComponent<GUIAnimation>());
    animations.Add(MainMenu.GetComponent<GUIAnimation>());

    animations.Add(DisabledBrightness.GetComponent<GUIAnimation>());
    animations.Add(DisabledMusic.GetComponent<GUIAnimation>());
    animations.Add(DisabledSound.GetComponent<GUIAnimation>());

    musicSlider = MusicBarSlider.GetComponent<UISlider>();
    soundSlider = SoundBarSlider.GetComponent<UISlider>();
    brightnessSlider = BrightnessBarSlider.GetComponent<UISlider>();

    disabledMusic = DisabledMusic.GetComponent<UISprite>();
    disabledSound = DisabledSound.GetComponent<UISprite>();
    disabledBrightness = DisabledBrightness.GetComponent<UISprite>();

    // Seeds the restore values with the sliders' initial values, so a toggle before any nonzero
    // change restores those.
    lastValueBrightness = brightnessSlider.sliderValue;
    lastValueMusic = musicSlider.sliderValue;
    lastValueSound = soundSlider.sliderValue;

    themeName = switchTableTheme.GetComponentInChildren<UILabel>();
    ballThemeName = switchBallTheme.GetComponentInChildren<UILabel>();

    // Requires a scene object named UserPreferences with an AudioSource; the music level is
    // written to its volume.
    musicSource = GameObject.Find("UserPreferences").GetComponent<AudioSource>();
    startSounds = false;
  }

  void Start()
  {
    float brightness = 0.5f, sound = 1.0f, music = 1.0f;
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

    brightnessSlider.sliderValue = brightness;
    soundSlider.sliderValue = sound;
    musicSlider.sliderValue = music;

    // Set only after the saved levels are applied, so any handler that runs before this point
    // plays no click.
    startSounds = true;
  }

  /// <summary>
  /// Showing the panel turns the click sound on; hiding it leaves the flag as it was.
  /// </summary>
  public void showGUI(bool show)
  {
    int size = animations.Count;

    for (int i = 0; i < size; ++i)
    {
      animations[i].showGUI(show);
    }

    if (show)
      startSounds = true;
  }

  public void turnPanel(bool on)
  {
    NGUITools.SetActiveChildren(gameObject, on);
  }

  /// <summary>
  /// Each getter runs its change handler first, so reading a value also applies it and may play the
  /// click.
  /// </summary>
  public float getMusic()
  {
    OnMusicChange();
    return musicSlider.sliderValue;
  }

  public float getSound()
  {
    OnSoundChange();
    return soundSlider.sliderValue;
  }

  public float getBrightness()
  {
    OnBrightnessChange();
    return brightnessSlider.sliderValue;
  }

  public void setThemeName(string name)
  {
    themeName.text = name;
  }

  public void setBallThemeName(string name)
  {
    ballThemeName.text = name;
  }

  public void setBrightness(float brightness)
  {
    brightnessSlider.sliderValue = brightness;
    OnBrightnessChange();
  }

  public void setSound(float sound)
  {
    soundSlider.sliderValue = sound;
    OnSoundChange();
  }

  public void setMusic(float music)
  {
    musicSlider.sliderValue = music;
    OnMusicChange();
  }

  /// <summary>
  /// A zero slider shows the overlay but keeps lastValueMusic: moving 0.7 to 0 leaves 0.7 ready to
  /// restore.
  /// </summary>
  public void OnMusicChange()
  {
    musicSource.volume = musicSlider.sliderValue;
    if (musicSlider.sliderValue == 0)
    {
      disabledMusic.alpha = 1;
    }
    else
    {
      disabledMusic.alpha = 0;
      lastValueMusic = musicSlider.sliderValue;
    }

    if (startSounds)
    {
      NGUITools.PlaySound(clickSound);
    }
  }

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
    // NGUI's global sound volume is set before the click is played.
    NGUITools.soundVolume = soundSlider.sliderValue;

    if (startSounds)
    {
      NGUITools.PlaySound(clickSound);
    }
  }

  /// <summary>
  /// Only updates the overlay and the restore value; no brightness is applied here.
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

    if (startSounds)
    {
      NGUITools.PlaySound(clickSound);
    }
  }

  /// <summary>
  /// Toggles between zero and the last nonzero level: 0.6 becomes 0, and a second call brings back
  /// 0.6.
  /// </summary>
  public void disableBrightness()
  {
    if (brightnessSlider.sliderValue == 0)
      brightnessSlider.sliderValue = lastValueBrightness;
    else
      brightnessSlider.sliderValue = 0f;
    OnBrightnessChange();
  }

  public void disableMusic()
  {
    if (musicSlider.sliderValue == 0)
      musicSlider.sliderValue = lastValueMusic;
    else
      musicSlider.sliderValue = 0f;
    OnMusicChange();
  }

  public void disableSound()
  {
    if (soundSlider.sliderValue == 0)
      soundSlider.sliderValue = lastValueSound;
    else
      soundSlider.sliderValue = 0f;
    OnSoundChange();
  }

  public void StartSounds()
  {
    startSounds = true;
  }

  public void StopSounds()
  {
    startSounds = false;
  }
}
