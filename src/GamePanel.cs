/*
 * Drives the in-game HUD of a pool game. Awake gathers each control's GUIAnimation into one list,
 * and the show/hide methods address entries by their fixed position in that list. Player bars and
 * names are tracked apart from the rest, so they can be revealed or hidden without touching other
 * controls. Other methods push game state into NGUI widgets: the active player highlight, camera
 * mode icons, player names, ball-type icons and the foul sign, with ball counting handed to the
 * BallHolders component.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePanel : MonoBehaviour, PanelGUIInterface
{
  public GameObject settings, arrowLeft, arrowRight, arrowUp, arrowDown, crosshair, Player1Bar, Player2Bar, camera, freezeCamer, powerSlider, powerSliderFront,
    powerSliderBack1, powerSliderBack2, powerShot, Player1Name, Player2Name, Player1BallType, Player2BallType, BallTarget, BallHolders, FaulSign;

  /// <summary>
  /// Sprite names in the NGUI atlas; the player bar and ball-type widgets switch between them by
  /// name.
  /// </summary>
  private static string INACTIVE_PLAYER_BAR = "PLAYER UNACTIVE";
  private static string ACTIVE_PLAYER_BAR = "ACTIVE PLAYER";
  private static string BALLS_FULL = "FULL BALL";
  private static string BALLS_HALF = "HALF BALL";
  private static string BALLS_BLACK = "BLACK BALL";


  /// <summary>
  /// vissible and playersVisible record the last state requested through showGUI and
  /// showGUIIgnoringPlayers, so a repeated call with the same value does nothing.
  /// </summary>
  private bool vissible;
  private bool playersVisible;
  private List<GUIAnimation> animations;
  private UIImageButton player1Bar, player2Bar;
  private UISprite player1Sprite, player2Sprite;
  private ButtonCheckBox freezeCameraCheckBox, switchCameraCheckBox;
  private int currentPlayer;
  private UISprite faul;
  private UILabel player1Name, player2Name;
  private BallHolders ballHolder;
  private UISprite  player1BallType, player2BallType;
  private UISprite arrowUP, arrowDOWN;

  /// <summary>
  /// Set by initializeBallType and read by updateBalls; player 2 is always given the opposite
  /// group.
  /// </summary>
  private bool player1Solid;

  void Awake()
  {
    // The order of the Add calls fixes the indices used below: 0 settings, 1–4 arrows, 5
    // crosshair, 6–7 player bars, 8 camera, 9 freeze camera, 10–14 power slider parts, 15–16
    // player names, 17 ball target, 18 ball holders. Inserting or reordering entries shifts every
    // index used by the PARTSHOW methods and by showGUIIgnoringPlayers.
    animations = new List<GUIAnimation>();
    animations.Add(settings.GetComponent<GUIAnimation>());
    animations.Add(arrowLeft.GetComponent<GUIAnimation>());
    animations.Add(arrowRight.GetComponent<GUIAnimation>());
    animations.Add(arrowUp.GetComponent<GUIAnimation>());
    animations.Add(arrowDown.GetComponent<GUIAnimation>());
    animations.Add(crosshair.GetComponent<GUIAnimation>());
    animations.Add(Player1Bar.GetComponent<GUIAnimation>());
    animations.Add(Player2Bar.GetComponent<GUIAnimation>());
    animations.Add(camera.GetComponent<GUIAnimation>());
    animations.Add(freezeCamer.GetComponent<GUIAnimation>());
    animations.Add(powerSlider.GetComponent<GUIAnimation>());
    animations.Add(powerSliderFront.GetComponent<GUIAnimation>());
    animations.Add(powerSliderBack1.GetComponent<GUIAnimation>());
    animations.Add(powerSliderBack2.GetComponent<GUIAnimation>());
    animations.Add(powerShot.GetComponent<GUIAnimation>());
    animations.Add(Player1Name.GetComponent<GUIAnimation>());
    animations.Add(Player2Name.GetComponent<GUIAnimation>());
    animations.Add(BallTarget.GetComponent<GUIAnimation>());
    animations.Add(BallHolders.GetComponent<GUIAnimation>());

    player1Bar = Player1Bar.GetComponent<UIImageButton>();
    player2Bar = Player2Bar.GetComponent<UIImageButton>();
    
    player1Sprite = Player1Bar.GetComponentInChildren<UISprite>();
    player2Sprite = Player2Bar.GetComponentInChildren<UISprite>();

    vissible = false;
    playersVisible = false;

    freezeCameraCheckBox = freezeCamer.GetComponent<ButtonCheckBox>();
    switchCameraCheckBox = camera.GetComponent<ButtonCheckBox>();

    player1Name = Player1Name.GetComponentInChildren<UILabel>();
    player2Name = Player2Name.GetComponentInChildren<UILabel>();

    ballHolder = BallHolders.GetComponent<BallHolders>();
    faul = FaulSign.GetComponent<UISprite>();

    player1BallType = Player1BallType.GetComponent<UISprite>();
    player2BallType = Player2BallType.GetComponent<UISprite>();

    // Ball-type icons start transparent and stay so until initializeBallType runs.
    player1BallType.alpha = 0f;
    player2BallType.alpha = 0f;

    arrowUP = arrowUp.GetComponentInChildren<UISprite>();
    arrowDOWN = arrowDown.GetComponentInChildren<UISprite>();

    // In tutorial games the ball graphic in the ball target is hidden by disabling the renderer of
    // each direct child named "Ball".
    if (GameState.Instance.GameRules == Enums.Rules.Tutorial)
    {
      foreach (Transform child in BallTarget.transform)
      {
        if (child.name == "Ball")
        {
          child.renderer.enabled = false;
        }
      }
    }
  }

  /// <summary>
  /// Toggles everything except the settings entry; the player bars and names change only when
  /// playersVisible differs, so they can also be driven on their own through PARTSHOW_playersBar.
  /// </summary>
  public void showGUI(bool show)
  {
    showGUIIgnoringPlayers(show);
    
    if (playersVisible != show)
    {
      playersVisible = show;
      PARTSHOW_playersBar(show);
    }
  }

  public void showGUIIgnoringPlayers(bool show)
  {
    if (vissible != show)
    {
      vissible = show;
      // Starts at 1 to leave settings (0) alone and skips 6, 7, 15 and 16, the player bars and
      // names, which showGUI handles through playersVisible.
      for (int i = 1; i < animations.Count; ++i)
      {
        if (i != 6 && i != 7 && i != 15 && i != 16)
        {
          animations[i].showGUI(show);
        }
      }
    }
  }

  public void turnPanel(bool on)
  {
    NGUITools.SetActiveChildren(gameObject, on);
  }

  /// <summary>
  /// -1 marks both bars inactive, 0 highlights player 1, and any other value highlights player 2.
  /// Each bar's pressed, hover and normal sprites and its child sprite are all set, so the bar
  /// shows the same sprite in every button state.
  /// </summary>
  public void setCurrentPlayer(int activePlayer)
  {
    currentPlayer = activePlayer;
    if (activePlayer == -1)
    {
      player1Bar.pressedSprite = INACTIVE_PLAYER_BAR;
      player1Bar.hoverSprite = INACTIVE_PLAYER_BAR;
      player1Bar.normalSprite = INACTIVE_PLAYER_BAR;
      player1Bar.pressedSprite = INACTIVE_PLAYER_BAR;
      player1Sprite.spriteName = INACTIVE_PLAYER_BAR;

      player2Bar.pressedSprite = INACTIVE_PLAYER_BAR;
      player2Bar.hoverSprite = INACTIVE_PLAYER_BAR;
      player2Bar.normalSprite = INACTIVE_PLAYER_BAR;
      player2Bar.pressedSprite = INACTIVE_PLAYER_BAR;
      player2Sprite.spriteName = INACTIVE_PLAYER_BAR;
    }
    else if (activePlayer == 0)
    {
      player1Bar.pressedSprite = ACTIVE_PLAYER_BAR;
      player1Bar.hoverSprite = ACTIVE_PLAYER_BAR;
      player1Bar.normalSprite = ACTIVE_PLAYER_BAR;
      player1Bar.pressedSprite = ACTIVE_PLAYER_BAR;
      player1Sprite.spriteName = ACTIVE_PLAYER_BAR;

      player2Bar.pressedSprite = INACTIVE_PLAYER_BAR;
      player2Bar.hoverSprite = INACTIVE_PLAYER_BAR;
      player2Bar.normalSprite = INACTIVE_PLAYER_BAR;
      player2Bar.pressedSprite = INACTIVE_PLAYER_BAR;
      player2Sprite.spriteName = INACTIVE_PLAYER_BAR;
    }
    else
    {
      player1Bar.pressedSprite = INACTIVE_PLAYER_BAR;
      player1Bar.hoverSprite = INACTIVE_PLAYER_BAR;
      player1Bar.normalSprite = INACTIVE_PLAYER_BAR;
      player1Bar.pressedSprite = INACTIVE_PLAYER_BAR;
      player1Sprite.spriteName = INACTIVE_PLAYER_BAR;

      player2Bar.pressedSprite = ACTIVE_PLAYER_BAR;
      player2Bar.hoverSprite = ACTIVE_PLAYER_BAR;
      player2Bar.normalSprite = ACTIVE_PLAYER_BAR;
      player2Bar.pressedSprite = ACTIVE_PLAYER_BAR;
      player2Sprite.spriteName = ACTIVE_PLAYER_BAR;
    }
  }

  /// <summary>
  /// The UserPreferences object is destroyed immediately, before scene2 loads; GameSettings looks
  /// up that object's AudioSource in its Awake.
  /// </summary>
  public void backToMenu()
  {
    DestroyImmediate(GameObject.Find("UserPreferences"));
    Application.LoadLevel("scene2");
  }

  /// <summary>
  /// Any camera other than 0 dims the up and down arrows to 0.2 alpha. The check box sprite index
  /// is one less than the value passed, so camera 2 selects sprite 1.
  /// </summary>
  public void setRotatingCameraIcon(int currentCamera)
  {
    if (currentCamera != 0)
    {
      arrowUP.alpha = 0.2f;
      arrowDOWN.alpha = 0.2f;
    }
    else
    {
      arrowUP.alpha = 1.0f;
      arrowDOWN.alpha = 1.0f;
    }
    switchCameraCheckBox.currentSprite = currentCamera - 1;
    switchCameraCheckBox.switchSprite();
  }

  /// <summary>
  /// As with the camera icon, the sprite index is freezeIcon minus one.
  /// </summary>
  public void setFreezeCameraIcon(int freezeIcon)
  {
    freezeCameraCheckBox.currentSprite = freezeIcon - 1;
    freezeCameraCheckBox.switchSprite();
  }

  public void setPlayer1Name(string name)
  {
    player1Name.text = name;
  }

  public void setPlayer2Name(string name)
  {
    player2Name.text = name;
  }

  /// <summary>
  /// Nine-ball games keep both ball-type icons transparent.
  /// </summary>
  public void initializeHolder(Enums.Rules rules)
  {
    ballHolder.initializeGame(rules);
    if (rules == Enums.Rules.NineBall)
    {
      player1BallType.alpha = 0f;
      player2BallType.alpha = 0f;
    }
  }

  public void showHolder()
  {
    ballHolder.showGUI();
  }

  /// <summary>
  /// After the holder updates its counts, a player whose only-black flag is set shows the BLACK
  /// sprite; otherwise FULL or HALF follows player1Solid. For example, with player1Solid true and
  /// only player 2 down to black, player 1 shows FULL and player 2 BLACK.
  /// </summary>
  public void updateBalls(List<BallScript> balls)
  {
    ballHolder.updateBalls(balls);
    if (ballHolder.Player1OnlyBlack)
    {
      player1BallType.spriteName = BALLS_BLACK;
    }
    else if(player1Solid)
    {
      player1BallType.spriteName = BALLS_FULL;
    }
    else
    {
      player1BallType.spriteName = BALLS_HALF;
    }
    
    if (ballHolder.Player2OnlyBlack)
    {
      player2BallType.spriteName = BALLS_BLACK;
    }
    else if (!player1Solid)
    {
      player2BallType.spriteName = BALLS_FULL;
    }
    else
    {
      player2BallType.spriteName = BALLS_HALF;
    }
  }

  /// <summary>
  /// Makes both ball-type icons visible and stores the assignment for updateBalls; since
  /// player1Solid starts false, updateBalls only matches the real assignment after this has run.
  /// </summary>
  public void initializeBallType(bool player1Solid)
  {
    ballHolder.initializeBallType(player1Solid);

    player1BallType.alpha = 1f;
    player2BallType.alpha = 1f;
    this.player1Solid = player1Solid;
    if (player1Solid)
    {
      player1BallType.spriteName = BALLS_FULL;
      player2BallType.spriteName = BALLS_HALF;
    }
    else
    {
      player2BallType.spriteName = BALLS_FULL;
      player1BallType.spriteName = BALLS_HALF;
    }
  }

  /// <summary>
  /// The sign is shown or hidden through its alpha; if FaulSign has no UISprite the call does
  /// nothing.
  /// </summary>
  public void setFaul(bool faul)
  {
    if (this.faul != null)
    {
      if (faul)
      {
        this.faul.alpha = 1f;
      }
      else
      {
        this.faul.alpha = 0f;
      }
    }
  }

  public void PARTSHOW_settings(bool show)
  {
    partShow(0, show);
  }

  public void PARTSHOW_arrowLeft(bool show)
  {
    partShow(1, show);
  }

  public void PARTSHOW_arrowRight(bool show)
  {
    partShow(2, show);
  }

  public void PARTSHOW_arrowUp(bool show)
  {
    partShow(3, show);
  }

  public void PARTSHOW_arrowDown(bool show)
  {
    partShow(4, show);
  }

  public void PARTSHOW_crosshair(bool show)
  {
    partShow(5, show);
  }

  /// <summary>
  /// Also toggles the ball target (17) together with the four arrows.
  /// </summary>
  public void PARTSHOW_allArrows(bool show)
  {
    partShow(1, show);
    partShow(2, show);
    partShow(3, show);
    partShow(4, show);
    partShow(17, show);
  }

  public void PARTSHOW_player1Bar(bool show)
  {
    partShow(6, show);
    partShow(15, show);
  }

  public void PARTSHOW_player2Bar(bool show)
  {
    partShow(7, show);
    partShow(16, show);
    
  }

  /// <summary>
  /// Writes playersVisible itself, so a later showGUI call only toggles the bars again when asked
  /// for the opposite state.
  /// </summary>
  public void PARTSHOW_playersBar(bool show)
  {
    playersVisible = show;
    partShow(6, show);
    partShow(7, show);
    partShow(15, show);
    partShow(16, show);
  }

  public void PARTSHOW_camera(bool show)
  {
    partShow(8, show);
  }

  public void PARTSHOW_freezeCamera(bool show)
  {
    partShow(9, show);
  }

  /// <summary>
  /// Power slider, its front, both backs and the shot button move as one group (10–14).
  /// </summary>
  public void PARTSHOW_powerSlider(bool show)
  {
    partShow(10, show);
    partShow(11, show);
    partShow(12, show);
    partShow(13, show);
    partShow(14, show);
  }

  public void PARTSHOW_ballTarget(bool show)
  {
    partShow(17, show);
  }

  public void PARTSHOW_ballHolders(bool show)
  {
    partShow(18, show);
  }

  /// <summary>
  /// Forces every entry, settings and player bars included, to the requested state but leaves
  /// vissible and playersVisible unchanged, so showGUI keeps comparing against their earlier
  /// values.
  /// </summary>
  public void PARTSHOW_OTHER(bool show)
  {
    int size = animations.Count;

    for (int i = 0; i < size; ++i)
    {
      if (animations[i].Show != show)
        animations[i].showGUI(show);
    }
  }

  /// <summary>
  /// Entries whose Show property already matches the request are skipped.
  /// </summary>
  private void partShow(int index, bool show)
  {
    if (animations[index].Show != show)
    {
      animations[index].showGUI(show);
    }
  }
}
