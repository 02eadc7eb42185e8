using UnityEngine;
using System.Collections.Generic;

/*
 * 
 * Kontroler pojedynczej rozgrywki
 * */
public class GameController : MonoBehaviour {
  bool LITE; // Czy wersja GameLite czy Game
  public CameraController CameraContr;
  public TurnController TC;
  public PlayGUI GUIContr;
  //skrypty zainicjowane bezpośrednio w tworzonym obiekcie
 
  public Enums.Rules rules;
  Enums.TableType tableType;
  Enums.Difficulty difficulty;

  string tableTheme;
  string ballTheme;
  string pocketSize;

  List<BasePlayer> players; //Lista graczy.

  // Pool table ball references
  public List<BallScript> balls; 
  List<Pocket> pockets;
  float tableWidth, tableHeight;
  
  WoodenBars woodenBars;
  float defaultBrightness, defaultSound, defaultMusic;

  int defaultTableTheme, defaultBallTheme;
  string[] themes;
  int currentTheme;
 
  string[] ballThemes;
  int currentBallTheme;

  ObjectInitializer actualInitializer;
  MenuSettings menuSettings;
  AudioSource musicSource;
  WhiteBallScript whiteBall;
  
  // Inicjowanie kontrolera.
  void Awake () {
    initializeObjects();
    // Gyroscope disabled by default
    Input.gyro.enabled = false;

    // Nie pozwala aby zaladowal sie level po 20 sekundach
    Destroy(GameObject.Find("LoadingLevel"));
  }

  void Start() {}

  public void initializeObjects() {
    // Ustaw 60fps
    Application.targetFrameRate = 60;
    
    players = new List<BasePlayer>();

    // Pobranie gracza i preferencji gry poprzez obiekt UserPreferences
    GameObject userPrefs = GameObject.Find("UserPreferences"); // Pobierz obiekt z preferencjami poprzez nazwe na scenie.
    GameObject defaultPrefs = GameObject.Find("DefaultUserPreferences");

    // The scene's UserPreferences object is used when present, otherwise DefaultUserPreferences.
    if (userPrefs != null) {
      menuSettings = userPrefs.GetComponent<MenuSettings>();
    } else {
      menuSettings = defaultPrefs.GetComponent<MenuSettings>();
    }
    
    musicSource = menuSettings.GetComponent<AudioSource>();
    // Music starts muted here; the stored music level is kept only as the default for restoring.
    musicSource.volume = 0.0f;
    
    rules = menuSettings.getRules();
    tableType = menuSettings.getTableType();
    difficulty = menuSettings.getDifficulty();
    
    tableTheme = menuSettings.TableTheme;
    ballTheme = menuSettings.BallTheme;
    pocketSize = menuSettings.PocketSize;

    MyPlayerSettings player1Settings = menuSettings.getPlayer1();
    MyPlayerSettings player2Settings = menuSettings.getPlayer2();
    
    // Stworzył obiekty
    GameObject oi = GameObject.Find("ObjectInitializer");
    actualInitializer = oi.GetComponent<ObjectInitializer>();
    
    // State setup
    GameState.Instance.startState();
    // GameState is started and given the rules before the tutorial state and players are created,
    // since later steps read GameRules.
    GameState.Instance.GameRules = rules;
    
    if (GameState.Instance.GameRules == Enums.Rules.Tutorial)
      TutorialState.Instance.startState();
    
    // Stworzył i poustawiał wszystko na stole.
    players = actualInitializer.createPlayers(player1Settings, player2Settings);
    actualInitializer.setDifficulty(difficulty);
    actualInitializer.createTable(tableType, tableTheme, pocketSize);
    
    balls = actualInitializer.createBalls(rules, ballTheme, tableType);
    // Pockets and table size are read after the table and balls exist, and the camera sizing needs
    // them.
    pockets = actualInitializer.Pockets;
    tableWidth = actualInitializer.getTableWidth();
    tableHeight = actualInitializer.getTableDepth();
    CameraContr.setTableSize(tableWidth, tableHeight);

    // W przypadku pooltable 9ball ustawia domyślnego ball typa - ustaw wszytskie bile na liczby.
    if (GameState.Instance.GameRules == Enums.Rules.NineBall) {
      // Nine-ball has no Solid or Stripes split, so every player is set to Number up front.
      foreach (BasePlayer p in players) {
        p.PlayerData.BallType = Enums.BallType.Number;
      }
    }
    
    LITE = menuSettings.GET_LITE();
    
    currentTheme = menuSettings.CurrentTheme;
    defaultTableTheme = currentTheme;
    themes = menuSettings.Themes;
    
    currentBallTheme = menuSettings.CurrentBallTheme;
    defaultBallTheme = currentBallTheme;
    ballThemes = menuSettings.BallThemes;
   
    // Wooden Bar control
		defaultBrightness = menuSettings.Brightness;
		defaultSound = menuSettings.Sound;
    NGUITools.soundVolume = defaultSound;
		defaultMusic = menuSettings.Music;
		GameObject bGO = GameObject.Find("WoodenBars");
    woodenBars = bGO.GetComponent<WoodenBars>();
		woodenBars.setBrightness(defaultBrightness);

    // WhiteBall ref
    whiteBall = GameObject.Find("WhiteBall").GetComponent<WhiteBallScript>();
    
    // Save game started stats
    string gameType = string.Empty;
    // Tutorial rules leave gameType empty, so the key becomes "stats_started_".
    if (rules == Enums.Rules.NineBall)
      gameType = "9ball";
    else if (rules == Enums.Rules.TenBall)
      gameType = "10ball";
    else if (rules == Enums.Rules.EightBall)
      gameType = "8ball";
    
    GameState.Instance.Stats.increaseIntInUserPrefs("stats_started_"+gameType, 1);
    
    GameState.Instance.Lite = LITE;
    
    // Reklama przy starcie Lite
    if (LITE)
      Chartboost.CBBinding.showInterstitial(null); 
  }

  // Zmienia tryb wszystkich kontorollerów gry
	public void switchMode(Enums.GameflowMode newMode) {
    print("GAME CONTROLLER SWITCH MODE");
    Enums.GameflowMode previousMode = GameState.Instance.getCurrentGameFlowMode();
    GameState.Instance.setCurrentGameFlowMode(newMode);
    
		// Balls are kinematic while a ball is being placed, so physics does not move them. They
		// become dynamic again when aiming starts.
		if (newMode == Enums.GameflowMode.M_SET_FIRST ||
		    newMode == Enums.GameflowMode.M_SET_FAUL) {
			
			toggleBallsKinetic(true);
			CameraContr.switchMode(newMode);
			GUIContr.switchMode(newMode);
			
		} else if (newMode == Enums.GameflowMode.M_AIMING){
			
			toggleBallsKinetic(false);
			CameraContr.switchMode(newMode);
			
			// Coming from ball placement, the camera is reloaded with false; from any other mode
			// it is reloaded with true.
			if (previousMode == Enums.GameflowMode.M_SET_FAUL ||
          previousMode == Enums.GameflowMode.M_SET_FIRST) {
        CameraContr.reloadCameraControllerForPlayer(TC.ActivePlayerObject, false);
			} else {
        CameraContr.reloadCameraControllerForPlayer(TC.ActivePlayerObject, true);
			}
			
			GUIContr.switchMode(newMode);
      GUIContr.updateBalls(balls); // Aktualizuj stan bil po anulowaniu wbicia
			
    } else if (newMode == Enums.GameflowMode.M_MOVING) {
			CameraContr.switchMode(newMode);
			GUIContr.switchMode(newMode);
      // Camera alpha is restored to fully opaque when balls start moving.
      CameraContr.setTransparency(1.0f); // Przywraca alpha kamery po przeswitchowaniu trybow
		}
  }

  //Pomocnicza funkcja do zwrowcenia liczby niewbitych bil.
  public int getUnpocketedCount() {
    int total = 0;
    foreach (BallScript ball in balls) {
      if (!ball.Pocketed)
        total += 1; 
    }
    return total;
  }
  
	// Wlaczenie i wylaczenie fizyki na wszystkich bilach.
	public void toggleBallsKinetic(bool makeKinematic) {
		foreach (BallScript ball in balls) {
			ball.rigidbody.isKinematic = makeKinematic;
		}
	}

  //Pomocnicza wartosc zwraca gracza z indeksem, null jesli nie istnieje.
  public BasePlayer getPlayerAtIndex(int index) {
    if (players == null)
      return null;
    
    if (players.Count > index)
      return players[index];
    else
      return null;
  }
  
	public int GetBallCountByType(Enums.BallType type) { 
		int count = 0;
		
		foreach (BallScript ball in balls) {
			if (ball.Type == type && !ball.Pocketed) {
				count++;
      }
    }
		return count;
	}

  //Włącza i wyłącza interpolację na wszystkich biła, lub jednej.
	public void toggleBallsInterpolate(bool all, string ballName, bool interpolate) {
		foreach (BallScript ball in balls) {
			if (all || ball.gameObject.name == ballName) {
				if (interpolate)
					ball.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
				else
					ball.rigidbody.interpolation = RigidbodyInterpolation.None;
			}
		}
	}

  // Zwraca ilość pozostałych balli do wbicia przez danego gracza.
	// Pozitive wynik oznacza przewage
	public int getPlayerLead(int playerIndex) {
    // Positive means the given player has fewer balls left than the next player. An assigned type
    // counts its remaining balls plus one for the black. For example, a player on the black (1)
    // against an opponent with 3 stripes left (4) gives 3. Nine-ball and unassigned players count
    // 0.
    Enums.BallType activeType = players[playerIndex].PlayerData.BallType;

		int player1Left = 0;
    int player2Left = 0;
    
    if (activeType == Enums.BallType.None || GameState.Instance.GameRules==Enums.Rules.NineBall) {
      player1Left = 0;
    } else if (activeType == Enums.BallType.Black) { // Tylko czarna bila zostala
      player1Left = 1;
    } else { // Tylko jeden typ balli i jedna czarna do wbicia
      player1Left = GetBallCountByType(activeType)+1;
    }

    // Gracz po nim
    activeType = players[getNextPlayerIndex(playerIndex)].PlayerData.BallType;
    if (activeType == Enums.BallType.None || GameState.Instance.GameRules==Enums.Rules.NineBall) {
      player2Left = 0;
    } else if (activeType == Enums.BallType.Black) { // Tylko czarna bila zostala
      player2Left = 1;
    } else { // Tylko jeden typ balli i jedna czarna do wbicia
      player2Left = GetBallCountByType(activeType)+1;
    }
    
    return player2Left-player1Left;
	}

  // Zwraca indeks gracza z losowego zakresu 0-1 (każdy 50%)
  // Również wywołuje GUI update
  public int getFirstActivePlayerIndex() {
    // W przypadku tutorialu ustawia pierwszego gracza
    if (rules == Enums.Rules.Tutorial) {
      return 0;
    }
    
    int activePlayer;
		// Random.value can return 1.0, and 0.5 itself goes to player 1, so the split is 0 for
		// values below 0.5 and 1 from 0.5 up.
		float rand = Random.value;
		
    if (rand >= 0.5f)
      activePlayer = 1;
    else
      activePlayer = 0;
    
    
    if (players != null) {
      // Reads players[0] and players[1], so two players are expected here.
      GUIContr.setPlayerData(players[0], players[1], activePlayer);
    }
    return activePlayer;
  }

  //Obsługa przełączania aktywnego gracza
  public int getNextPlayerIndex(int firstPlayer) {
    if (players == null)
      return 0;
    
    int active = firstPlayer;
    if (players.Count > 1) { // W przypadku gdy wiecej niz jeden gracz
      
    	active = active+1;
    	if (active >= players.Count)
    		active = 0;
    }
    return active;
	}
	
	public void updatePlayersGUI(int activePlayerIndex) {
    GUIContr.setPlayerData(players[0], players[1], activePlayerIndex);
	}

  // Metoda do rematch - resetowania ustawie≠ stołu
  public void rematch() {
    
    // A rematch after the tutorial reloads as ten-ball against a rookie CPU. Otherwise the
    // breaking player is flagged to change, and the scene is reloaded.
    if (GameState.Instance.GameRules == Enums.Rules.Tutorial) {
      // W przypadku tutorialu ustawia domyślne wartości
      menuSettings.Rules = Enums.Rules.TenBall;
      menuSettings.player1.setName("Player 1");
      menuSettings.player2.setName("[CPU]Rookie");
      menuSettings.player2.setHuman(false);
      menuSettings.player2.setDifficulty(Enums.Difficulty.rookie);
    }
    else {
      menuSettings.ShouldChangeBreakingPlayer = true;
    }
    
    Application.LoadLevel("poolTable");
  }

	/*******************************************/
	/* Metody pomocnicze do wyznaczenia odliczan*/
	/*******************************************/

	// Zwraca nastepna kolizje na podstawie tablicy kolizji
	public CollisionRecord getNextCollision(List<CollisionRecord> collisions) {
		float minTime = 1e+11f;
		CollisionRecord first = null;
		foreach (CollisionRecord cr in collisions) {
			if (cr.collisionTime < minTime) {
				minTime = cr.collisionTime;
				first = cr;
			}
		}
		return first;
	}

  /// <summary>
  /// With type None, all non-black balls are returned, plus the black only when getBlack is set.
  /// Pocketed balls are never included.
  /// </summary>
  public List<BallScript> getBallsOfType(Enums.BallType type, bool getBlack) {
    List<BallScript> retBalls = new List<BallScript>();
    
    // Only alive balls count
    foreach (BallScript b in balls) {
      if (!b.Pocketed) {
        // Interested in all either way
        if (type == Enums.BallType.None) {
          if (b.Type == Enums.BallType.Black && getBlack) 
            retBalls.Add(b);
          else if (b.Type != Enums.BallType.Black)
            retBalls.Add(b);
        } else { // Interested in concrete type
          if (type == b.Type)
            retBalls.Add(b);
        }
      }
    }
    return retBalls;
  }
  
  /// <summary>
  /// Returns the unpocketed ball with the smallest Number, or null if every ball is pocketed.
  /// </summary>
  public BallScript getLowestBall() {
    BallScript result = null;
    int lowest = 1000000; // Impossibly high number as default
    foreach (BallScript b in balls) {
      if (!b.Pocketed) {
        if (b.Number < lowest) {
          lowest = b.Number;
          result = b;
        }
      }
    }
    return result;
  }

  public BallScript getBallWithNumber(int nr) {
    foreach (BallScript b in balls) {
      if (b.Number == nr)
        return b;
    }
    return null;
  }
  
  // Ustawia ball position dla danego TutorialStepu
  public void setBallPositionForTutorialStep() {
    // Each of steps 5, 6 and 8 leaves one numbered ball on the table. Every other ball is marked
    // pocketed, has its collider disabled, and is parked at Enums.GET_THE_FUCK_OUT.
    if (TutorialState.Instance.Step == 5) {
      foreach (BallScript ball in balls) {
        if (ball.Number == 1) {
          
          ball.collider.enabled = true;
          ball.pocketed = false;
          ball.transform.position = new Vector3(0.61f, -5.5f, 6.5f);
          
        } else {
          
          ball.pocketed = true;
          ball.collider.enabled = false;
          ball.previousPosition = Enums.GET_THE_FUCK_OUT;
          ball.transform.position = Enums.GET_THE_FUCK_OUT;
          ball.rigidbody.velocity = Vector3.zero;
          ball.rigidbody.angularVelocity = Vector3.zero;
        }
      }
    } else if (TutorialState.Instance.Step == 6) {
      foreach (BallScript ball in balls) {
        if (ball.Number == 1) {
          
          ball.collider.enabled = true;
          ball.pocketed = false;
          ball.transform.position = new Vector3(-1.015f, -1.198f, 1.358f);
          
        } else {
          
          ball.pocketed = true;
          ball.collider.enabled = false;
          ball.previousPosition = Enums.GET_THE_FUCK_OUT;
          ball.transform.position = Enums.GET_THE_FUCK_OUT;
          ball.rigidbody.velocity = Vector3.zero;
          ball.rigidbody.angularVelocity = Vector3.zero;
        }
      }
    } else if (TutorialState.Instance.Step == 8) {
      foreach (BallScript ball in balls) {
        if (ball.Number == 3) {
          ball.collider.enabled = true;
          ball.pocketed = false;
          ball.transform.position = new Vector3(-4.015f, 3.198f, 3.358f);
        } else {
          ball.pocketed = true;
          ball.collider.enabled = false;
          ball.previousPosition = Enums.GET_THE_FUCK_OUT;
          ball.transform.position = Enums.GET_THE_FUCK_OUT;
          // At step 8, velocities are only reset on non-kinematic bodies.
          if (!ball.rigidbody.isKinematic) {
            ball.rigidbody.velocity = Vector3.zero;
            ball.rigidbody.angularVelocity = Vector3.zero;
          }
        }
      }
    }
  }

  public BallScript getBlackBall() {
    BallScript result = new BallScript();
    foreach (BallScript ball in balls)  {
      if (ball.Type == Enums.BallType.Black)
        return ball;
    }
    return result;
  }

  // Sprawdza jaki jest wynik rundy, oraz dokonuje dodtkowych ustawień na balach w przypadku wygranej/przegranej.
  public Enums.TurnResult checkResultOfTurn(List<CollisionRecord> collisions, int activePlayerIndex) {
		// Collisions are read in list order, so the first white-to-ball record decides whether the
		// opening contact was legal. A result set earlier can be overridden by a later record.
		bool firstCollision = true;
    bool firstCollisionWasLegal = false;

    int subcombo = 0;
    
    Enums.TurnResult result = Enums.TurnResult.Error;
		
		if (rules == Enums.Rules.TenBall || rules == Enums.Rules.EightBall) {

			bool wonNextBall = false; // Do obsługe przypadku, gdy wbicie bi╔ typu gracza było ostatnie
      bool wonPrevBall = false; // Do obsługe przypadku, gdy wbicie organiczonej bi╔ typu przeciwnika było ostatnie
      
			// An empty collision list means nothing was hit, which is a foul.
			if (collisions.Count > 0) { // Jezeli rozbicie nie bylo zle (najebane za krotce, albo 0 wbitych)
        for (int c=0;c<collisions.Count;c++) {
          Enums.BallType type =
            collisions[c].object2.GetComponent<BallScript>().Type;
          
          // First ball collision was legal for blackball insta-win bug
          if (collisions[c].object1.tag == "biala" && 
              collisions[c].object2.tag == "bila") {
            firstCollisionWasLegal = true;
          }
          
          // White ball in pocket
          if (collisions[c].object1.tag == "pocket" && 
              collisions[c].object2.tag == "biala") {
            
            // Wyjatek, gdy ostatnia bila bedacia gracza została wbita, a biała wpadła do dziury, to
            // jest traktowane jak foul, a nie ppok
            if (result == Enums.TurnResult.Win) {
              // The white ball going down after a Win was already set turns the win into a loss,
              // and evaluation stops.
              result = Enums.TurnResult.Loose;
              break;
            } else {
              // Once the white is pocketed, the first-contact check below is skipped for all later
              // records.
              result = Enums.TurnResult.NextFoul;
              firstCollision = false;
            }
            
          } else if (firstCollision) {
            
            // White ball collison occured and it was not in pocket
            if (collisions[c].object1.tag == "biala" &&
                collisions[c].object2.tag == "bila") {
              
              // Typ pierwszej uderzonej bili jest inny niz typ aktywnego gracza albo biala bila zostala uderzona w czarna
              if (players[activePlayerIndex].PlayerData.BallType != type &&
              players[activePlayerIndex].PlayerData.BallType != Enums.BallType.None ||
              players[activePlayerIndex].PlayerData.BallType == Enums.BallType.None &&
              type == Enums.BallType.Black) {
                // It is a foul if the first ball hit is not the player's type while a type is
                // assigned, or if it is the black while no type is assigned.
                result = Enums.TurnResult.NextFoul;
              } else {
                result = Enums.TurnResult.Next;
              }
            }
            // Biala bila wbita
            else if (collisions[c].object1.tag == "pocket" && 
                     collisions[c].object2.tag == "biala") {
              result = Enums.TurnResult.NextFoul;
            }
            
            firstCollision = false;
    
    
          } else if (collisions[c].object2.tag == "bila" && 
                     collisions[c].object1.tag == "pocket") { // Nie pierwsza kolizja, typ - bila - pocket
          
            // Save temp stats for current game
            if (players[activePlayerIndex].IsHuman && activePlayerIndex == 0)
              GameState.Instance.Stats.increaseIntInUserPrefs("stats_ballsPocketed", 1);
            
            // Battery nie dalsze sprawdzanie.
            if (type == Enums.BallType.Black) { // Wbita bila typu czarnego.
              
              // Jezeli ostatnia do wbicia bila gracza typu czarnego.
              if (players[activePlayerIndex].PlayerData.BallType == Enums.BallType.Black) {
                result = Enums.TurnResult.Win;
                subcombo++;
              } else {
                // It was prectice mode - ignore insta-black-ball-loose
                if (GameState.Instance.IsFirstMove)
                  break;
                
                // Pocketing the black before the player is on the black loses the game. During the
                // first move the loop stops instead and keeps the result so far.
                result = Enums.TurnResult.Loose;
                break;
              }
            // Gracz nie ma jeszsze przyporzadkowanego typu bili, przyporzadkowuje mu w tkaim wypadku.
            } else if (players[activePlayerIndex].PlayerData.BallType == Enums.BallType.None) {
              Enums.BallType playerType = type;

              // In first move every "potting" move is ignored to prevent further illegal balls potting
              if (!GameState.Instance.IsFirstMove) {
                // Types are only assigned after the first move. The opponent gets the opposite of
                // Solid or Stripes, and None for any other type.
                Enums.BallType lastPlayerType;
                if (playerType == Enums.BallType.Solid)
                  lastPlayerType = Enums.BallType.Stripes;
                else if (playerType == Enums.BallType.Stripes)
                  lastPlayerType = Enums.BallType.Solid;
                else
                  lastPlayerType = Enums.BallType.None;
                
                players[activePlayerIndex].PlayerData.BallType = playerType;
                players[getNextPlayerIndex(activePlayerIndex)].PlayerData.BallType = lastPlayerType;
              }
              // Jezeli nie pudło to jeszcze dalsze sprawdzanie i wynik.
              if (result != Enums.TurnResult.Loose && result != Enums.TurnResult.NextFoul) { 
                // Pocketing a ball while unassigned keeps the turn, unless a foul or loss is
                // already recorded.
                result = Enums.TurnResult.Same;
                subcombo++;
              }
            // Gracz posiada typ bili w kolejce, wbicie dodatnie o dalsze sprawdzanie ostatniej biły.
            } else if (type == players[activePlayerIndex].PlayerData.BallType) {
              subcombo++;
              if (result != Enums.TurnResult.NextFoul) {
                result = Enums.TurnResult.Same;
              }
              
              // Wbijana bila byla ostatnia, dalsze sprawdzanie czarnej bili
              if (GetBallCountByType(collisions[c].object2.GetComponent<BallScript>().Type) == 0) {
                // The count covers only unpocketed balls of that type, so zero means this was the
                // last one. The switch to Black is applied after the loop.
                wonNextBall = true;
              }
            // Wbita bila typu przeciwnika. Dalsze sprawdzanie jeszcze tylko jezeli typu przeciwnika zostalo.
            } else {
              // Pocketing an opponent's ball is a foul, but the pot is not counted toward the
              // combo.
              result = Enums.TurnResult.NextFoul;
              
              // Wbita bila typu przeciwnika była ostatnia, sprawdzamy czy jego bile nie byly ostatnie
              if (GetBallCountByType(collisions[c].object2.GetComponent<BallScript>().Type) == 0) {
                // If the opponent's last ball of their type went down, the opponent is moved onto
                // the black after the loop.
                wonPrevBall = true;
              }
            }
          }
        }
        
        // If it's still a first move, subtrat from a max power for fun
        if (GameState.Instance.IsFirstMove && firstCollisionWasLegal) {
          // The first move ends only once the white has legally hit a ball, so a missed break
          // keeps first-move leniency.
          GameState.Instance.IsFirstMove = false;
          GUIContr.changeMaxPowerAfterFirstMove();
        }
      } else { // Len kolizji pierwszej i bylo 0.
        result = Enums.TurnResult.NextFoul;
      }
			
			// These are applied after the loop so that later records in the same shot are still
			// judged against the player's old type.
			if (wonNextBall)
				players[activePlayerIndex].PlayerData.BallType = Enums.BallType.Black;
			
			if (wonPrevBall)
				players[getNextPlayerIndex(activePlayerIndex)].PlayerData.BallType = Enums.BallType.Black;
		
    // Logika dla 9BALL
    } else if (rules == Enums.Rules.NineBall) {
      if (collisions.Count > 0) { // Jezeli rozbicie nie bylo zle (najebane za krotce, albo 0 wbitych)
        for (int c=0; c<collisions.Count; c++) {
          BallScript ball =
            collisions[c].object2.GetComponent<BallScript>();
          
          // First ball collision was legal for blackball insta-win bug
          if (collisions[c].object1.tag == "biala" && 
              collisions[c].object2.tag == "bila") {
            firstCollisionWasLegal = true;
          }
          
          
          // White ball in pocket
          if (collisions[c].object1.tag == "pocket" && 
              collisions[c].object2.tag == "biala") {
            // In nine-ball, later pocket records are ignored once a foul is set, because of the
            // extra condition on the pocket branch.
            result = Enums.TurnResult.NextFoul;
            firstCollision = false;
          } else if (firstCollision) {
            
            // White ball collison occured and it was not in pocket
            if (collisions[c].object1.tag == "biala" &&
                collisions[c].object2.tag == "bila") {
              
              // First hit ball must be the lowest one
              if (ball.Number == GameState.Instance.LowestBall) {
                result = Enums.TurnResult.Next;
              } else {
                result = Enums.TurnResult.NextFoul;
              }
            }
            // Biala bila wbita
            else if (collisions[c].object1.tag == "pocket" && 
                     collisions[c].object2.tag == "biala") {
              result = Enums.TurnResult.NextFoul;
            }
            
            firstCollision = false;
            
            
          } else if (collisions[c].object2.tag == "bila" && 
              collisions[c].object1.tag == "pocket" &&
              result != Enums.TurnResult.NextFoul) { // Nie pierwsza kolizja, typ - bila - pocket
            
            // Save current game stats
            if (players[activePlayerIndex].IsHuman && activePlayerIndex == 0)
              GameState.Instance.Stats.increaseIntInUserPrefs("stats_ballsPocketed", 1);
            
            // Pocketing the 9 without an earlier foul wins, and evaluation stops.
            if (ball.Number == 9) {
              result = Enums.TurnResult.Win;
              subcombo++;
              break;
            }
              
            result = Enums.TurnResult.Same;
            subcombo++;
          }
        }
        
        // If it's still a first move, subtrat from a max power for fun
        if (GameState.Instance.IsFirstMove && firstCollisionWasLegal) {
          GameState.Instance.IsFirstMove = false;
          GUIContr.changeMaxPowerAfterFirstMove();
        }
      } else { // Len kolizji pierwszej i bylo 0.
        result = Enums.TurnResult.NextFoul;
      }
      
      // Update lowest ball after every turn
      if (GameState.Instance.LowestBall != 9) {
        // Once LowestBall is 9 it is no longer updated.
        GameState.Instance.LowestBall = getLowestBall().Number;
      }
      
    // Logika dla Tutoriala (super prosta)
		} else if (rules == Enums.Rules.Tutorial) {
			// The tutorial returns before the combo bookkeeping below. Step 9 unlocks only when
			// every ball in the list is pocketed.
			if (TutorialState.Instance.Step == 7) {
				TutorialState.Instance.StepChangeEnabled = true;
			} else if (TutorialState.Instance.Step == 9) {
				bool oneExists = false;
				foreach (BallScript b in balls) {
					if (!b.pocketed)
						oneExists = true;
				}
				if (!oneExists)
				  TutorialState.Instance.StepChangeEnabled = true;
        else if (whiteBall.Pocketed)
          return Enums.TurnResult.NextFoul;
			}
			return Enums.TurnResult.Same;
		}
    
    // Combo save for my player
    if (players[activePlayerIndex].IsHuman &&
        activePlayerIndex == 0 && subcombo > 0) {
      // Only human player 0 accumulates a combo across turns and has it saved. For anyone else,
      // the combo is replaced by this shot's pots.
      GameState.Instance.CurrentCombo += subcombo;
      GameState.Instance.Stats.tryToSaveCombo(rules, GameState.Instance.CurrentCombo);
    }
    else // Zresetuj combo
      GameState.Instance.CurrentCombo = subcombo;
    
    return result;
	}

  // Ustaw obecne ustawienia jako domyślne
  public void setCurrentSettingsAsDefaults() {
    // The in-memory defaults and the PlayerPrefs entries are both updated, so later restores and
    // later sessions use the same values.
    defaultBrightness = woodenBars.CurrentBrightness;
    defaultSound = GUIContr.getSound();
    defaultMusic = GUIContr.getMusic();
    
    defaultBallTheme = currentBallTheme;
    defaultTableTheme = currentTheme;
    
    
    PlayerPrefs.SetFloat("MAIN_SETTINGS_Brightness", woodenBars.CurrentBrightness);
    PlayerPrefs.SetFloat("MAIN_SETTINGS_Sounds", GUIContr.getSound());
    PlayerPrefs.SetFloat("MAIN_SETTINGS_Music", GUIContr.getMusic());
    
    PlayerPrefs.SetInt("TABLE_SETTINGS_Theme", currentTheme);
    PlayerPrefs.SetInt("TABLE_SETTINGS_BallTheme", currentBallTheme);
  }

  // Zresetuj obecne ustawienia do domyślnych
  public void restoreDefaultsSettings() {
    woodenBars.setBrightness(defaultBrightness);
    GUIContr.GameGUIControll.setBrightness(defaultBrightness);
    GUIContr.setSound(defaultSound);
    GUIContr.setMusic(defaultMusic);

    // switchThemeTexture() increments before it applies, so the index is set one below the saved
    // default. For example, a default of 2 becomes 1 here and is switched back to 2; a default of
    // 0 becomes -1 and wraps back to 0.
    currentTheme = defaultTableTheme-1;
    switchThemeTexture();
    // Same off-by-one step as the table theme, because switchBallThemeTexture() also increments
    // first.
    currentBallTheme = defaultBallTheme-1;
    switchBallThemeTexture();
  }

  public string switchThemeTexture() {
    if (LITE) {
      currentTheme++;
      // In LITE mode the index always wraps to 0, so only the first table theme is ever applied.
      if (currentTheme >= 1)
        currentTheme = 0;
      
      actualInitializer.switchThemeTexture(themes[currentTheme]);
      return themes[currentTheme];
    } else {
      currentTheme++;
      if (currentTheme >= themes.Length)
        currentTheme = 0;
    
      actualInitializer.switchThemeTexture(themes[currentTheme]);
      return themes[currentTheme];
    }
  }
  
  public void setBrightness(float brightness) {
    woodenBars.setBrightness(brightness);
  }
  public void setSound(float sound) {
    NGUITools.soundVolume = sound;
  }
  
  public void setMusic(float music) {
    musicSource.volume = music;
  }
  
  public float getBrightness() {
    return woodenBars.CurrentBrightness;
  }
  
  public string getBallThemeTexture() {
    return ballThemes[currentBallTheme];
  }

  public string getThemeTexture() {
    return themes[currentTheme];
  }
  
  public string switchBallThemeTexture() {
    if (LITE) {
      currentBallTheme++;
      // In LITE mode the index always lands on 0 and the method returns before any ball material
      // or texture is changed.
      if (currentBallTheme >= 1)
        currentBallTheme = 0;
      return ballThemes[currentBallTheme];
    }
    
    currentBallTheme++;
    if (currentBallTheme >= ballThemes.Length)
      currentBallTheme = 0;
    
    
    bool damaged = false;
    // The "Damaged" theme gets different shader values. Every other theme resets to the standard
    // ones, so switching away from it undoes the change.
    if (ballThemes[currentBallTheme] == "Damaged")
      damaged = true;
    for (int l=balls.Count, i=0; i<l; i++) {
      
      if (damaged) {
        balls[i].renderer.material.SetFloat("_BlendFactor", 0.1f);
        balls[i].renderer.material.SetFloat("_FresnelPower", 0.5f);
        balls[i].renderer.material.SetFloat("_EmissionFactor", 0.1f);
      } else {
        balls[i].renderer.material.SetFloat("_BlendFactor", 0.5f);
        balls[i].renderer.material.SetFloat("_FresnelPower", 0.22f);
        balls[i].renderer.material.SetFloat("_EmissionFactor", 0.4f);
      }

      // Textures are loaded from Resources at "balls_<theme>/ball<Number>".
      balls[i].BallTexture = Resources.Load("balls_"+ballThemes[currentBallTheme]+"/ball"+balls[i].Number) as Texture;
      balls[i].renderer.material.SetTexture("_MainTex", balls[i].BallTexture);
    }
    
    return ballThemes[currentBallTheme];
  }
  
  /// <summary>
  /// Besides returning the texture, this sets the GUI foul flag for the named ball. In the tutorial
  /// the flag is always cleared.
  /// </summary>
  public Texture getBallTexture(string ballName) {
    // Disable faul test for tutorial
    if (GameState.Instance.GameRules == Enums.Rules.Tutorial) {
      GUIContr.setFaul(false);
      return null;
    }
    
    for (int l = balls.Count, i = 0; i<l; i++) {
      if (balls[i].name == ballName) {
        GUIContr.setFaul((!isLegalBall(balls[i], players[GUIContr.ActivePlayerIndex].PlayerData)));
        return balls[i].BallTexture;
      }
    }
    
    GUIContr.setFaul(false);
    return null;
  }
  
  /// <summary>
  /// An unassigned player may hit any ball; this check comes before the nine-ball rule. In
  /// nine-ball, only the current LowestBall is legal.
  /// </summary>
  private bool isLegalBall(BallScript ball, PlayerGameData player) {
    Enums.BallType ballType = ball.Type;
    if (player.BallType == Enums.BallType.None) {
      return true;    
    } else if (GameState.Instance.GameRules == Enums.Rules.NineBall) {
      
      if (ball.Number == GameState.Instance.LowestBall)
        return true;
      else
        return false;
      
    } if (player.BallType != ballType) {
      return false;
    }
    return true;
  }

  /*******************************************/
  /******************RESPAWN******************/
  /*******************************************/
  
  public void respawnBall(BallScript ball, Vector3 desiredPosition) {
    // Only pocketed balls are respawned; a ball still on the table is left where it is.
    if (!ball.Pocketed)
      return;
    
    // Move ball towards 0 z on purged spot
    float ballRadius = 0.5f;
    Vector3 checkSpot = desiredPosition;
    RaycastHit hit;
    
    // Try to move it up, back to up, then checkstart pos back to down
    while (Mathf.Abs(checkSpot.z) < (tableHeight/2.0f)-ballRadius) {
      // A cast over a near-zero distance with a slightly enlarged radius is used as a test for
      // whether the spot is occupied.
      if (!Physics.SphereCast(checkSpot, ballRadius+0.00001f, Vector3.forward, out hit, 0.00001f)) {
        actualRespawnBall(ball, checkSpot);
        return;
      }
      
      checkSpot.z += ballRadius*2.0f+0.00002f; // go up, no collider, cat the border - no spot for this ball
    }
    
    // Restart from the original spot, so the downward search also covers spots next to it.
    checkSpot = desiredPosition;
    while (Mathf.Abs(checkSpot.z) < (tableHeight/2.0f)-ballRadius) {
      if (!Physics.SphereCast(checkSpot, ballRadius+0.00001f, Vector3.forward, out hit, 0.00001f)) {
        actualRespawnBall(ball, checkSpot);
        return;
      }
      
      checkSpot.z -= ballRadius*2.0f+0.00002f; // go down, no collider, cat the border - no spot for this ball
    }
    
  }
  
  private void actualRespawnBall(BallScript ball, Vector3 desiredPosition) {
    ball.transform.position = desiredPosition;
    // PreviousPosition is set too, so the ball has no stale position from before it was pocketed.
    ball.PreviousPosition = desiredPosition;
    ball.Pocketed = false;
    ball.collider.enabled = true;
  }

	/*******************************************/
	/******************GET SET******************/
	/*******************************************/

	public List<Pocket> Pockets {
		get {
			return pockets;
		}
		set {
			pockets = value;
		}
	}

	public float TableWidth {
		get {
			return tableWidth;
		}
		set {
			tableWidth = value;
		}
	}

	public float TableHeight {
		get {
			return tableHeight;
		}
		set {
			tableHeight = value;
		}
	}

	public Enums.Rules Rules {
		get {
			return rules;
		}
		set {
			rules = value;
		}
	}

  public WoodenBars WoodenBars {
    get {
      return woodenBars;
    }
  
    set {
      woodenBars = value;
    }
  }
  
  public float DefaultBrightness {
    get {
      return defaultBrightness;
    }
  
    set {
      defaultBrightness = value;
    }
  }

  public MenuSettings MenuSettings{
    get {
			return menuSettings;
    }
    set {
      menuSettings = value;
    }
  }
}
