/*
 * Runs one player's settings panel: a sensitivity slider, an invert checkbox, and two texture
 * checkboxes that choose the after-shot camera and the aiming line. Start caches the components,
 * and the same panel is then filled from and saved to PlayerPrefs under either the Player1 or the
 * Player2 keys. getAfterShotCamera and getAimingMode turn the selected texture index into a camera
 * move object or an Enums.AimingMode, setting the fisheye or glow flag as a side effect, so
 * Fisheye and Glow are meaningful only after those calls. In LITE mode both choices are limited to
 * option 0, with lock sprites over other selections.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelPlayerSettings : MonoBehaviour, PanelGUIInterface
{
    /// <summary>
    /// False until SET_LITE is called; when true, the camera and liner choices are limited to
    /// option 0.
    /// </summary>
    bool LITE;

    public GameObject SensitivitySlider;
    public GameObject SensitivitySliderFront;
    public GameObject SensitivitySliderBackground;
    public GameObject SensitivityBar;
    public GameObject AimingMode;
    public GameObject AimingModeBar;
    public GameObject AfterShotCamera;
    public GameObject AfterShotCameraBar;
    public GameObject Ok;
    public GameObject Cancel;
    public GameObject invert;
    public GameObject PlayerBar;
    public GameObject PlayerName;
    public GameObject QuestionMark;
    public GameObject AfterShotLabel;     //dodatkowy label przy CheckBoxie z wersji PREMIUM
    public GameObject LinerLabel;         //dodatkowy label przy CheckBoxie z wersji PREMIUM

    public GameObject CameraLocked;
    public GameObject LinerLocked;

    /// <summary>
    /// Holds the GUIAnimation of each widget, collected in Start and driven together by showGUI.
    /// </summary>
    List<GUIAnimation> animations;

    //settings manager
    UISlider sensitivitySlider;
    ButtonCheckBox invertCheckBox;
    UILabel playerName;
    ButtonCheckBoxTexture afterShotCheckBox;
    UILabel afterShotLabel;
    ButtonCheckBoxTexture linerCheckBox;
    UILabel linerLabel;

    /// <summary>
    /// Set only by getAfterShotCamera, getAimingMode or the Fisheye and Glow setters, so they hold
    /// the last chosen variant and do not follow the checkboxes live.
    /// </summary>
    bool fisheye;
    bool glow;

    UISprite linerLocked;
    UISprite cameraLocked;

    // Use this for initialization
    void Start()
    {
        // Components are cached in Start, so until Start has run the cached fields are null and
        // the load, set and get methods would throw; SET_LITE guards against this with its null
        // checks.
        animations = new List<GUIAnimation>();

        animations.Add(SensitivitySlider.GetComponent<GUIAnimation>());
        animations.Add(SensitivitySliderFront.GetComponent<GUIAnimation>());
        animations.Add(SensitivitySliderBackground.GetComponent<GUIAnimation>());
        animations.Add(SensitivityBar.GetComponent<GUIAnimation>());
        animations.Add(AimingMode.GetComponent<GUIAnimation>());
        animations.Add(AimingModeBar.GetComponent<GUIAnimation>());
        animations.Add(AfterShotCamera.GetComponent<GUIAnimation>());
        animations.Add(AfterShotCameraBar.GetComponent<GUIAnimation>());
        animations.Add(Ok.GetComponent<GUIAnimation>());
        animations.Add(Cancel.GetComponent<GUIAnimation>());
        animations.Add(invert.GetComponent<GUIAnimation>());
        animations.Add(PlayerBar.GetComponent<GUIAnimation>());
        animations.Add(PlayerName.GetComponent<GUIAnimation>());
        animations.Add(QuestionMark.GetComponent<GUIAnimation>());
        animations.Add(AfterShotLabel.GetComponent<GUIAnimation>());
        animations.Add(LinerLabel.GetComponent<GUIAnimation>());
        
        playerName = PlayerName.GetComponent<UILabel>();
        sensitivitySlider = SensitivitySlider.GetComponent<UISlider>();
        invertCheckBox = invert.GetComponent<ButtonCheckBox>();
        afterShotCheckBox = AfterShotCamera.GetComponent<ButtonCheckBoxTexture>();
        afterShotLabel = AfterShotLabel.GetComponent<UILabel>();
        linerCheckBox = AimingMode.GetComponent<ButtonCheckBoxTexture>();
        linerLabel = LinerLabel.GetComponent<UILabel>();

        cameraLocked = CameraLocked.GetComponent<UISprite>();
        linerLocked = LinerLocked.GetComponent<UISprite>();
    }

    //PanelGUIInterface
    public void showGUI(bool show)
    {
        for (int i = 0; i < animations.Count; i++)
        {
            animations[i].showGUI(show);
        }
    }

    public void turnPanel(bool on)
    {
        NGUITools.SetActiveChildren(this.gameObject, on);
    }

    public void showPlayerbar(bool player1)
    {
        // Only relabels the bar; which player's values appear depends on which loadUserPrefsPlayer
        // method is called.
        if (player1) playerName.text = "Player  1";
        else playerName.text = "Player  2";
    }

    //Ok button
    public float getSensitivity()
    {
        return sensitivitySlider.sliderValue;
    }
    public void setSensitivity(float sensitivity)
    {
        this.sensitivitySlider.sliderValue = sensitivity;
    }

    /// <summary>
    /// Maps the checkbox to -1 when its sprite index is 0, and to 1 for any other index.
    /// </summary>
    public int getInvert()
    {
        if (invertCheckBox.currentSprite == 0) return -1;
        else return 1;
    }
    /// <summary>
    /// Sets currentSprite to -1 for an invert of -1 and to 0 for any other value, then calls
    /// switchSprite, which settles the index that getInvert later reads.
    /// </summary>
    public void setInvert(int invert)
    {
        if (invert == -1)
        {
            invertCheckBox.currentSprite = -1;
            invertCheckBox.switchSprite();
        }
        else
        {
            invertCheckBox.currentSprite = 0;
            invertCheckBox.switchSprite();
        }
    }

    /// <summary>
    /// In LITE, the lock sprite shows for any texture other than 0 and hides at 0; outside LITE, it
    /// is left as SET_LITE set it. The label always takes the selected texture's name, so
    /// currentTexture must be a valid index into textures.
    /// </summary>
    public void switchAfterShotLabel()
    {
        if (LITE)
        {
            if (afterShotCheckBox.currentTexture == 0)
            {
                cameraLocked.alpha = 0;
            }
            else
            {
                cameraLocked.alpha = 1;
            }
        }
        afterShotLabel.text = afterShotCheckBox.textures[afterShotCheckBox.currentTexture].name;
    }
    /// <summary>
    /// Does the same as switchAfterShotLabel for the aiming-line checkbox and its lock sprite.
    /// </summary>
    public void switchLinerLabel()
    {
        if (LITE)
        {
            if (linerCheckBox.currentTexture == 0)
            {
                linerLocked.alpha = 0;
            }
            else
            {
                linerLocked.alpha = 1;
            }
        }
        linerLabel.text = linerCheckBox.textures[linerCheckBox.currentTexture].name;
    }
    /// <summary>
    /// Puts textureIndex - 1 into currentTexture before switchTexture, using the same numbering
    /// that the save methods store from currentTexture. The label and lock sprite are then
    /// refreshed from whatever index switchTexture leaves.
    /// </summary>
    public void setAfterShotCamera(int textureIndex)
    {
        afterShotCheckBox.currentTexture = textureIndex - 1;
        afterShotCheckBox.switchTexture();
        switchAfterShotLabel();
    }
    public void setLinerType(int textureIndex)
    {
        print("PanelPlayerSettings, setLinerType(), indexer : "+textureIndex);
        linerCheckBox.currentTexture = textureIndex - 1;
        linerCheckBox.switchTexture();
        switchLinerLabel();
    }


    /// <summary>
    /// For indices 0 to 5, even indices give the plain camera move and odd indices the fisheye
    /// variant of the same move. Any other index gives Center_Dynamic_White without fisheye. LITE
    /// always gives Center_Dynamic_Target without fisheye, whatever the checkbox shows.
    /// </summary>
    public AfterShotCameraMove getAfterShotCamera()
    {
        if (LITE)
        {
            fisheye = false;
            return new Center_Dynamic_Target();
        }
        switch (this.afterShotCheckBox.currentTexture)
        {
            case 0:     //lubimy rząd
                fisheye = false;
                return new Center_Dynamic_Target();

            case 1:     //lubimy rząd z fisheye
                fisheye = true;
                return new Center_Dynamic_Target();

            case 2:     //lubimy biała z bliska
                fisheye = false;
                return new WhiteBall_Static_Target();

            case 3:
                fisheye = true;
                return new WhiteBall_Static_Target();
            
            case 4:     //lubimy kamizelka
                fisheye = false;
                return new Pocket_Dynamic_Zero();

            case 5:     //fisheye
                fisheye = true;
                return new Pocket_Dynamic_Zero();

            default:    //lubimy rząd
                fisheye = false;
                return new Center_Dynamic_White();
        }
    }
    /// <summary>
    /// For indices 0 to 5, a mode comes without glow at even indices and with glow at odd ones.
    /// Indices 6 and 7 have no glow variant, and any other index gives Max with glow on. LITE
    /// always gives Max without glow.
    /// </summary>
    public Enums.AimingMode getAimingMode()        
    {
        if (LITE)
        {
            glow = false;
            return Enums.AimingMode.Max;   
        }
        switch (linerCheckBox.currentTexture)
        {
            case 0:     //lubimy max
                glow = false;
                return Enums.AimingMode.Max;

            case 1:     //lubimy max z glow
                glow = true;
                return Enums.AimingMode.Max;

            case 2:     //lubimy omijanie z bliska
                glow = false;
                return Enums.AimingMode.ObjectShort;

            case 3:     //lubimy omijanie z bliska z glow
                glow = true;
                return Enums.AimingMode.ObjectShort;

            case 4:     //lubimy wlot wylot
                glow = false;
                return Enums.AimingMode.ObjectHighlightBounceOff;

            case 5:     //lubimy wlot wylot z glow
                glow = true;
                return Enums.AimingMode.ObjectHighlightBounceOff;

            case 6:     //lubimy krotka
                glow = false;
                return Enums.AimingMode.CueShort;

            case 7:     //lubimy none
                glow = false;
                return Enums.AimingMode.None;

            default:    //lubimy max
                glow = true;
                return Enums.AimingMode.Max;
        }
    }

    //lite i premium
    public void SET_LITE(bool lite)
    {
        // Turning LITE on shows no lock sprites here; they appear when a label switch next runs.
        // Turning it off hides both at once, and the null checks let this run before Start has
        // cached the sprites.
        LITE = lite;
        //odlockowanie
        if (lite == false)
        {
            if (cameraLocked != null)
                cameraLocked.alpha = 0;
            if (linerLocked != null)
                linerLocked.alpha = 0;
        }
    }

    /// <summary>
    /// Returns true when either checkbox is on any texture other than 0, the only option LITE
    /// allows. The print marks a call made outside LITE, but the result is computed the same way.
    /// </summary>
    public bool isAnythingLocked()
    {
        if (LITE == false) print("TableSettings, isAnythingLocked(), ERROR! Sprawdzenie dla LITE a jest wersja PRO!!!");
        if (afterShotCheckBox.currentTexture != 0) return true;
        if (linerCheckBox.currentTexture != 0) return true;
        return false;
    }

    //Wczytywanie i zapisywanie preferencji
    public void loadUserPrefsPlayer1()
    {
        // These defaults apply to a player with no saved keys: sensitivity 0.5, invert 1, and
        // option 0 for camera and liner. A stored texture index outside the checkbox's textures
        // array falls back to 0.
        float sensitivity = 0.5f;
        int invert = 1;
        int afterShot = 0;
        int liner = 0;
        if (PlayerPrefs.HasKey("PLAYER_SETTINGS_Player1Sensitivity"))
        {
            sensitivity = PlayerPrefs.GetFloat("PLAYER_SETTINGS_Player1Sensitivity");
        }        
        if (PlayerPrefs.HasKey("PLAYER_SETTINGS_Player1Invert"))
        {
            invert = PlayerPrefs.GetInt("PLAYER_SETTINGS_Player1Invert");
        }
        if (PlayerPrefs.HasKey("PLAYER_SETTINGS_Player1AfterShot"))
        {
            afterShot = PlayerPrefs.GetInt("PLAYER_SETTINGS_Player1AfterShot");
            if ((afterShot < 0) || (afterShot >= afterShotCheckBox.textures.Length)) afterShot = 0;
        }
        if (PlayerPrefs.HasKey("PLAYER_SETTINGS_Player1Liner"))
        {
            liner = PlayerPrefs.GetInt("PLAYER_SETTINGS_Player1Liner");
            if ((liner < 0) || (liner >= linerCheckBox.textures.Length)) liner = 0;
        }
        // Applying through the setters refreshes the labels and lock sprites along with the
        // values.
        setAfterShotCamera(afterShot);
        setLinerType(liner);
        setSensitivity(sensitivity);
        setInvert(invert);
    }
    /// <summary>
    /// In LITE, both choices are reset to option 0 on the panel before saving, so the stored values
    /// and the visible panel both return to the unlocked options.
    /// </summary>
    public void saveUserPrefsPlayer1()
    {
        PlayerPrefs.SetFloat("PLAYER_SETTINGS_Player1Sensitivity", sensitivitySlider.sliderValue);
        PlayerPrefs.SetInt("PLAYER_SETTINGS_Player1Invert", getInvert());
        if (LITE)
        {
            setLinerType(0);
            setAfterShotCamera(0);
        }
        PlayerPrefs.SetInt("PLAYER_SETTINGS_Player1AfterShot", afterShotCheckBox.currentTexture);
        PlayerPrefs.SetInt("PLAYER_SETTINGS_Player1Liner", linerCheckBox.currentTexture);
    }

    /// <summary>
    /// Works like loadUserPrefsPlayer1 with the Player2 keys; the panel is shared, so loading one
    /// player replaces the other's values on screen.
    /// </summary>
    public void loadUserPrefsPlayer2()
    {
        float sensitivity = 0.5f;
        int invert = 1;
        int afterShot = 0;
        int liner = 0;
        if (PlayerPrefs.HasKey("PLAYER_SETTINGS_Player2Sensitivity"))
        {
            sensitivity = PlayerPrefs.GetFloat("PLAYER_SETTINGS_Player2Sensitivity");
        }        
        if (PlayerPrefs.HasKey("PLAYER_SETTINGS_Player2Invert"))
        {
            invert = PlayerPrefs.GetInt("PLAYER_SETTINGS_Player2Invert");
        }
        if (PlayerPrefs.HasKey("PLAYER_SETTINGS_Player2AfterShot"))
        {
            afterShot = PlayerPrefs.GetInt("PLAYER_SETTINGS_Player2AfterShot");
            if ((afterShot < 0) || (afterShot >= afterShotCheckBox.textures.Length)) afterShot = 0;
        }
        if (PlayerPrefs.HasKey("PLAYER_SETTINGS_Player2Liner"))
        {
            liner = PlayerPrefs.GetInt("PLAYER_SETTINGS_Player2Liner");
            if ((liner < 0) || (liner >= linerCheckBox.textures.Length)) liner = 0;
        }
        setAfterShotCamera(afterShot);
        setLinerType(liner);
        setSensitivity(sensitivity);
        setInvert(invert);
    }
    /// <summary>
    /// Mirrors saveUserPrefsPlayer1 under the Player2 keys, with the same LITE reset.
    /// </summary>
    public void saveUserPrefsPlayer2()
    {
        PlayerPrefs.SetFloat("PLAYER_SETTINGS_Player2Sensitivity", sensitivitySlider.sliderValue);
        PlayerPrefs.SetInt("PLAYER_SETTINGS_Player2Invert", getInvert());
        if (LITE)
        {
            setLinerType(0);
            setAfterShotCamera(0);
        }
        PlayerPrefs.SetInt("PLAYER_SETTINGS_Player2AfterShot", afterShotCheckBox.currentTexture);
        PlayerPrefs.SetInt("PLAYER_SETTINGS_Player2Liner", linerCheckBox.currentTexture);
    }

    /// <summary>
    /// Returns the flag from the last getAfterShotCamera call, unless the setter has overwritten it
    /// since.
    /// </summary>
    public bool Fisheye
    {
        get { return fisheye; }
        set { fisheye = value; }
    }

    /// <summary>
    /// Holds the glow flag from the last getAimingMode call, unless the setter has overwritten it
    /// since.
    /// </summary>
    public bool Glow
    {
        get { return glow; }
        set { glow = value; }
    }
}
