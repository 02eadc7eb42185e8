/*
 * Gives game code one entry point to the NGUI panels. Awake caches the scripts of the game,
 * ball-set, reset, settings and tutorial panels, plus the power slider, the ball-target material
 * and the white ball's texture. Most methods then pass a single call on to one of those scripts.
 * The remaining methods project GUI objects through the GUI camera and build screen-space Rects
 * from the results. Awake must run before any other member, because every forwarder relies on the
 * references it caches.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameGUIControll : MonoBehaviour
{

    public UIPanel GamePanel;
    public UIPanel reSetBallPanel;
    public UIPanel BallSetPanel;
    public UIPanel Settings;
    public UIPanel TutorialPanel;
    public UIPanel BuyFull;
    public GameObject buttonTop;
    public GameObject buttonBottom;
    public GameObject buttonLeft;
    public GameObject buttonRight;
    public UISlicedSprite crossHair;
    public Camera guiCamera;
    public GameObject powerSlider;
    private UISlider sliderScript;
    public GameObject freezeCameraButton;
    public GameObject cameraButton;
    public GameObject settingsButton;
    public GameObject arrows;
    private GamePanel gamePanel;
    private BallSetPanel ballSetPanel;
    private BallReSetPanel ballReSetPanel;
    private GameSettings gameSettings;
    private TutorialInfoPanel tutorialPanelScript;
    public GameObject Balltarget;
    /// <summary>
    /// Material of the ball-target icon; only updateBallTarget changes its texture.
    /// </summary>
    private Material ballMaterial;
    /// <summary>
    /// Texture of the scene object named WhiteBall, taken once in Awake; it is the fallback when
    /// updateBallTarget receives null.
    /// </summary>
    private Texture whiteBallTexture;

    private bool gamePanelActive;
    private bool ballSetPanelActive;
    private bool ballReSetPanelActive;

    void Awake()
    {
        this.sliderScript = this.powerSlider.GetComponent<UISlider>();
        this.gamePanel = this.GamePanel.GetComponent<GamePanel>();
        this.ballSetPanel = this.BallSetPanel.GetComponent<BallSetPanel>();
        this.ballReSetPanel = this.reSetBallPanel.GetComponent<BallReSetPanel>();
        this.gameSettings = this.Settings.GetComponent<GameSettings>();
        this.tutorialPanelScript = this.TutorialPanel.GetComponent<TutorialInfoPanel>();
        ballMaterial = this.Balltarget.renderer.material;
        // Looks up the white ball by the exact name "WhiteBall". If no such object exists at that
        // moment, Find returns null and Awake fails here.
        whiteBallTexture = GameObject.Find("WhiteBall").renderer.material.mainTexture;
    }

    /// <summary>
    /// Re-enables four panel scripts and leaves the tutorial panel as it is.
    /// </summary>
    public void updatePanels()
    {
        this.gamePanel.enabled = true;
        this.ballSetPanel.enabled = true;
        this.ballReSetPanel.enabled = true;
        this.gameSettings.enabled = true;
    }

    public void turnGameGUI(bool on)
    {
        this.gamePanel.showGUI(on);
    }

    public void turnGameGUIIgnoringPlayers(bool on)
    {
        this.gamePanel.showGUIIgnoringPlayers(on);
    }

    public void turnBallReSetGUI(bool on)
    {
        this.ballReSetPanel.showGUI(on);
    }

    public void turnBallSetGUI(bool on)
    {
        this.ballSetPanel.showGUI(on);
    }

    /// <summary>
    /// Hides the reset, game, players-bar and ball-set panels, then shows or hides settings and
    /// pauses or resumes the game with the same flag. Turning settings off does not bring the
    /// hidden panels back.
    /// </summary>
    public void turnSettings(bool on)
    {
        this.ballReSetPanel.showGUI(false);
        this.gamePanel.showGUIIgnoringPlayers(false);
        this.gamePanel.PARTSHOW_playersBar(false);
        this.ballSetPanel.showGUI(false);
        this.gameSettings.showGUI(on);
        GameState.Instance.togglePause(on);
    }

    /// <summary>
    /// A null texture resets the icon to the white ball's texture. A non-null texture is assigned
    /// only when it differs from the current one.
    /// </summary>
    public void updateBallTarget(Texture ballTexture)
    {
        if (ballTexture != null)
        {
            if (ballMaterial.mainTexture != ballTexture)
            {
                this.ballMaterial.mainTexture = ballTexture;
            }
        }
        else
        {
            this.ballMaterial.mainTexture = whiteBallTexture;
        }
    }

    /// <summary>
    /// From here to setPlayer2Name, each call goes unchanged to the game panel script.
    /// </summary>
    public void initializeBallType(bool player1Solid)
    {
        this.gamePanel.initializeBallType(player1Solid);
    }

    public void updateBalls(List<BallScript> balls)
    {
        this.gamePanel.updateBalls(balls);
    }

    public void initializeHolder(Enums.Rules rules)
    {
        this.gamePanel.initializeHolder(rules);
    }

    public void turnCrosshair(bool on)
    {
        this.crossHair.enabled = on;
    }

    public void setCurrentPlayer(int activePlayer)
    {
        this.gamePanel.setCurrentPlayer(activePlayer);
    }

    public void setFreezeCameraIcon(int freezeIcon)
    {
        this.gamePanel.setFreezeCameraIcon(freezeIcon);
    }

    public void setRotatingCameraIcon(int currentCamera)
    {
        this.gamePanel.setRotatingCameraIcon(currentCamera);
    }

    public void setPlayer1Name(string name)
    {
        this.gamePanel.setPlayer1Name(name);
    }

    public void setPlayer2Name(string name)
    {
        this.gamePanel.setPlayer2Name(name);
    }

    public float getSliderValue()
    {
        return this.sliderScript.sliderValue;
    }

    public void setSliderValue(float value)
    {
        this.sliderScript.sliderValue = value;
    }

    /// <summary>
    /// Treats the freeze-camera button as centred on its x, so twice its screen x marks the right
    /// edge of a strip that starts at the left screen edge.
    /// </summary>
    public float getLockedX()
    {
        Vector3 lockOnScreen = this.guiCamera.WorldToScreenPoint(this.freezeCameraButton.transform.position);
        return 2.0f * lockOnScreen.x;
    }

    /// <summary>
    /// Returns a full-height strip from the left edge to twice the camera button's screen x. With
    /// the button centred at x = 60, the rect is (0, 0, 120, Screen.height).
    /// </summary>
    public Rect getCameraButtonRect()
    {
        Vector3 camButtonOnScreen = this.guiCamera.WorldToScreenPoint(this.cameraButton.transform.position);
        float yCam = 0;
        // 2 so is width
        float widthCam = 2.0f * camButtonOnScreen.x;
        // and height is not scaled
        float heightCam = Screen.height;

        Rect camButtonRect = new Rect(0, yCam, widthCam, heightCam);

        return camButtonRect;
    }

    /// <summary>
    /// Builds a corner rect in bottom-left-origin screen space: its height is twice the button's
    /// distance from the top and its width twice its x. With Screen.height 800 and the button at
    /// (50, 760), the rect is (0, 720, 100, 80), covering the top 80 pixels.
    /// </summary>
    public Rect getSettingsButtonRect()
    {
        Vector3 settingsButtonOnScreen = this.guiCamera.WorldToScreenPoint(this.settingsButton.transform.position);
        float xSett = 0;
        float heightSett = 2.0f * (Screen.height - settingsButtonOnScreen.y);
        float widthSett = 2.0f * settingsButtonOnScreen.x;
        float ySett = Screen.height - heightSett;

        Rect settingsButtonRect = new Rect(xSett, ySett, widthSett, heightSett);
        return settingsButtonRect;
    }

    /// <summary>
    /// Places the rect so its top-right corner is the slider's projected screen position, using the
    /// collider size as the extent. The cast means the slider's collider must be a BoxCollider.
    /// </summary>
    public Rect getSliderRect()
    {
        Vector3 sliderOnScreen = this.guiCamera.WorldToScreenPoint(this.powerSlider.transform.position);
        Rect sliderRect = new Rect(sliderOnScreen.x - ((BoxCollider)this.powerSlider.collider).size.x, sliderOnScreen.y - ((BoxCollider)this.powerSlider.collider).size.y,
                ((BoxCollider)this.powerSlider.collider).size.x, ((BoxCollider)this.powerSlider.collider).size.y);
        return sliderRect;
    }

    /// <summary>
    /// Returns a fixed region at the screen origin that does not depend on the arrows object; on a
    /// 1024 x 768 screen it is about 249.8 by 240.
    /// </summary>
    public Rect getArrowsRect()
    {
        float widthArrows = Screen.width / 4.1f;
        float heightArrows = Screen.height / 3.2f;
        float xArrows = 0f;
        float yArrows = 0f;
        Rect arrowsRect = new Rect(xArrows, yArrows, widthArrows, heightArrows);
        return arrowsRect;
    }

    public void setFaul(bool faul)
    {
        this.gamePanel.setFaul(faul);
    }

    public void setTutorialDisplayedStep(int step)
    {
        this.tutorialPanelScript.setCurrentStep(step);
    }

    /// <summary>
    /// The PARTSHOW forwarders below each toggle one part of the game panel.
    /// </summary>
    public void PARTSHOW_settings(bool show)
    {
        this.gamePanel.PARTSHOW_settings(show);
    }

    public void PARTSHOW_arrowLeft(bool show)
    {
        this.gamePanel.PARTSHOW_arrowLeft(show);
    }
        
    public void PARTSHOW_arrowRight(bool show)
    {
        this.gamePanel.PARTSHOW_arrowRight(show);
    }

    public void PARTSHOW_arrowUp(bool show)
    {
        this.gamePanel.PARTSHOW_arrowUp(show);
    }

    public void PARTSHOW_arrowDown(bool show)
    {
        this.gamePanel.PARTSHOW_arrowDown(show);
    }

    public void PARTSHOW_allArrows(bool show)
    {
        this.gamePanel.PARTSHOW_allArrows(show);
    }

    public void PARTSHOW_crosshair(bool show)
    {
        this.gamePanel.PARTSHOW_crosshair(show);
    }

    public void PARTSHOW_player1Bar(bool show)
    {
        this.gamePanel.PARTSHOW_player1Bar(show);
    }

    public void PARTSHOW_player2Bar(bool show)
    {
        this.gamePanel.PARTSHOW_player2Bar(show);
    }

    public void PARTSHOW_playersBar(bool show)
    {
        this.gamePanel.PARTSHOW_playersBar(show);
    }

    public void PARTSHOW_camera(bool show)
    {
        this.gamePanel.PARTSHOW_camera(show);
    }

    public void PARTSHOW_freezeCamera(bool show)
    {
        this.gamePanel.PARTSHOW_freezeCamera(show);
    }

    public void PARTSHOW_powerSlider(bool show)
    {
        this.gamePanel.PARTSHOW_powerSlider(show);
    }

    public void PARTSHOW_ballTarget(bool show)
    {
        this.gamePanel.PARTSHOW_ballTarget(show);
    }

    public void PARTSHOW_ballHolders(bool show)
    {
        this.gamePanel.PARTSHOW_ballHolders(show);
    }

    public void PARTSHOW_OTHER(bool show)
    {
        this.gamePanel.PARTSHOW_OTHER(show);
    }

    /// <summary>
    /// Brightness, sound, music and theme calls go straight to the settings panel script.
    /// </summary>
    public float getBrightness()
    {
        return this.gameSettings.getBrightness();
    }

    public void setBrightness(float brightness)
    {
        this.gameSettings.setBrightness(brightness);
    }

    public float getSound()
    {
        return this.gameSettings.getSound();
    }

    public void setSound(float sound)
    {
        this.gameSettings.setSound(sound);
    }

    public float getMusic()
    {
        return this.gameSettings.getMusic();
    }

    public void setMusic(float music)
    {
        this.gameSettings.setMusic(music);
    }

    public void setThemeName(string name)
    {
        this.gameSettings.setThemeName(name);
    }

    public void setBallThemeName(string name)
    {
        this.gameSettings.setBallThemeName(name);
    }

    public void StartSounds()
    {
        this.gameSettings.StartSounds();
    }

    /// <summary>
    /// Each axis getter first recolours the ball-set thumb (green for x, red for y, blue for z) and
    /// then reads the slider stored under that key. Reading a value therefore also changes the
    /// thumb's colour.
    /// </summary>
    public float getBallSetSliderX()
    {
        this.ballSetPanel.setGreenThumb();
        return this.ballSetPanel.getSlider("x").sliderValue;
    }
    public float getBallSetSliderY()
    {
        this.ballSetPanel.setRedThumb();
        return this.ballSetPanel.getSlider("y").sliderValue;
    }
    public float getBallSetSliderZ()
    {
        this.ballSetPanel.setBlueThumb();
        return this.ballSetPanel.getSlider("z").sliderValue;
    }

    /// <summary>
    /// Uses the same axis keys as the getters: "x", "y" and "z".
    /// </summary>
    public void setBallSetPower(float power, string axis)
    {
        this.ballSetPanel.getSlider(axis).sliderValue = power;
    }

    /// <summary>
    /// These two pass visibility flags on to the ball-set panel script.
    /// </summary>
    public void PARTSHOW_Sliders(bool show)
    {
        this.ballSetPanel.PARTSHOW_Sliders(show);
    }

    public void PARTSHOW_SetBall(bool show)
    {
        this.ballSetPanel.PARTSHOW_SetBall(show);
    }
}
