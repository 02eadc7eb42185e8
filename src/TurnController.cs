/*
 * Runs the turn cycle of a pool game. prepareShot records stats, stores the power, switches to the
 * moving flow mode and starts the after-shot camera; performShot then fires the cue ball through
 * the shooting script. Update polls ball movement and calls prepareStop once everything has been
 * still for breakDuration. prepareStop scores the turn from the collisions gathered by
 * addCollision, writes stats, picks the next player, respawns the 8 or 9 ball, and either switches
 * the flow mode or ends the game. Update also steps a timed state machine that plays CPU turns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TurnController : MonoBehaviour
{
    public GameObject whiteBall;

    /// <summary>
    /// Starts at 1 and goes up by one each time prepareStop runs.
    /// </summary>
    private int turnNumber = 1;
    private shooting shootingScript;
    public CameraController CameraContr;
    public GameController GameContr;
    public RotatingCamera mainCamera;
    public AIController AIC;

    /// <summary>
    /// Index of the player whose turn it is. Hits, fouls and results are recorded from the point of
    /// view of index 0.
    /// </summary>
    private int activePlayer;
    private BasePlayer activePlayerObject;
    /// <summary>
    /// Set only when the active player is not human; it supplies the AI level to the CPU state
    /// machine.
    /// </summary>
    private PlayerCPU activeCPUObject;
    private int nextPlayer;
    private bool ballsMoving = false;

    private bool turnStopProtection = false;

    /// <summary>
    /// Time at which all balls were first found still; it means something only while turnStopActive
    /// is true.
    /// </summary>
    private float turnStop = 0;
    private bool turnStopActive = false;
    /// <summary>
    /// Seconds of unbroken stillness needed before the turn ends; set from outside through
    /// BreakDuration.
    /// </summary>
    private float breakDuration;
    private List<CollisionRecord> collisions;
    /// <summary>
    /// Time of the last full velocity check; together with checkInterval it throttles polling in
    /// Update. If checkInterval stays 0, every frame is a check.
    /// </summary>
    private float lastMovementCheckTime;
    private float checkInterval;

    private float power;
    private AfterShotCamera afterShotCamera;

    private static string APP_ID = "com.gartaro.horror";

    private float startTime;
    /// <summary>
    /// For this many seconds after startTime, checkBallsMovement reports movement whatever the
    /// velocities are. No turn can therefore end sooner than MIN_ROUND_TIME plus breakDuration.
    /// </summary>
    private static float MIN_ROUND_TIME = 10.0f;

    /// <summary>
    /// Clock for the CPU state machine: the mode moves one step once more than 1.5 s have passed
    /// since this time.
    /// </summary>
    private float CPUPlayerEventTime;
    private Enums.CPUMode modeCPU;
    /// <summary>
    /// True when the CPU has to place the cue ball before aiming, in the first-break or foul flow
    /// modes.
    /// </summary>
    private bool AISetMode;

    /// <summary>
    /// Time up to which play time has already been added to "stats_time". Each addition adds
    /// Time.time minus this value and then moves it forward.
    /// </summary>
    private float lastAddedTime;
    /// <summary>
    /// Value of "stats_time" when the match began; it is subtracted at game end to get this match's
    /// duration.
    /// </summary>
    private float playerPrefsStartTime;

    public AudioClip shotSound;

    public void setBallsMoving(bool val)
    {
        ballsMoving = val;
    }

    public bool getBallsMoving()
    {
        return ballsMoving;
    }
    /// <summary>
    /// Adds elapsed play time even while balls are moving, but only starts a shot when they are at
    /// rest. Ball hits count only for a human at index 0 outside the tutorial.
    /// </summary>
    public void prepareShot(float power)
    {
        GameState.Instance.Stats.increaseFloatInUserPrefs("stats_time", Time.time - lastAddedTime);

        if (activePlayer == 0 && activePlayerObject.IsHuman && GameState.Instance.GameRules != Enums.Rules.Tutorial)
        {
            GameState.Instance.Stats.increaseIntInUserPrefs("stats_ballHits", 1);
        }

        lastAddedTime = Time.time;

        if (!ballsMoving)
        {
            // Kept for performShot, which uses it to fire.
            this.power = power;

            this.CameraContr.saveActivePlayerData();
            GameContr.switchMode(Enums.GameflowMode.M_MOVING);

            // The after-shot camera starts from the main camera's pose and takes on the active
            // player's fisheye and camera-move settings.
            afterShotCamera.transform.position = this.mainCamera.transform.position;
            afterShotCamera.transform.rotation = this.mainCamera.transform.rotation;

            afterShotCamera.FishEye = activePlayerObject.Fisheye;
            afterShotCamera.CameraMove = activePlayerObject.AfterShotCamera;

            afterShotCamera.runCamera();

            // Restarts the MIN_ROUND_TIME window that checkBallsMovement uses.
            this.startTime = Time.time;
        }
    }

    public void performShot()
    {
        // Nothing happens unless the shooting script reports the shot was made. Only then are the
        // balls flagged as moving, which starts the polling in Update.
        if (this.shootingScript.performShot(this.power))
        {
            NGUITools.PlaySound(shotSound);

            GameState.Instance.ResetEnabled = false;

            this.setBallsMoving(true);
            this.turnStopProtection = true;

            afterShotCamera.showCameraMove();

            // When there is a first-collision target, its name goes to the game controller with
            // interpolation off; prepareStop later turns it back on with an empty name.
            if (this.shootingScript.getFirstCollision())
            {
                GameContr.toggleBallsInterpolate(false, this.shootingScript.getFirstCollisionTargetName(), true);
            }
        }
    }

    /* Check if any balls are moving - returns true if there are, false if nothing moves */
    public bool checkBallsMovement()
    {
        // A forced speed round counts as no movement, so the stillness timer can start at once.
        if (afterShotCamera.ForceSpeedRound)
        {
            return false;
        }

        if ((Time.time - this.startTime) < MIN_ROUND_TIME)
        {
            return true;
        }
        
        //check ball velocity mag & angularvelocity to improve accuracy of startOfTurn determination,
        //some fast hits could sometimes sneak under it
        bool moving = false;

        // Both linear and angular speed must be exactly zero, so a ball still rolling or spinning
        // slowly keeps the turn open.
        if (this.whiteBall.rigidbody.velocity.magnitude != 0.0f || this.whiteBall.rigidbody.angularVelocity.magnitude != 0.0f)
        {
            moving = true;
        }

        if (!moving)
        {
            foreach (BallScript actBallSc in GameContr.balls)
            {
                if (actBallSc.rigidbody.velocity.magnitude != 0.0f || actBallSc.rigidbody.angularVelocity.magnitude != 0.0f)
                { 
                    moving = true; 
                    break;
                }
            }
        }

        // Reached only after the MIN_ROUND_TIME window. Until then the early returns leave this
        // untouched, so Update checks on every frame.
        this.lastMovementCheckTime = Time.time;
        return moving;
    }

    void Awake()
    {
        this.collisions = new List<CollisionRecord>();
        this.CPUPlayerEventTime = Time.time;
        this.modeCPU = Enums.CPUMode.NONE;
        this.AISetMode = false;
    }

    // Use this for initialization
    void Start()
    {
        if (this.whiteBall != null)
        {
            this.shootingScript = this.whiteBall.GetComponent<shooting>();
        }

        // The break alternates between matches. When asked to change, the player after the last
        // breaker starts; the choice is then stored and the request cleared for the next match.
        if (GameContr.MenuSettings.ShouldChangeBreakingPlayer)
        {
            activePlayer = GameContr.getNextPlayerIndex(GameContr.MenuSettings.LastBreakingPlayer);
        }
        else
        {
            activePlayer = GameContr.getFirstActivePlayerIndex();
        }

        GameContr.MenuSettings.ShouldChangeBreakingPlayer = false;
        GameContr.MenuSettings.LastBreakingPlayer = activePlayer;

        activePlayerObject = GameContr.getPlayerAtIndex(activePlayer);
        CameraContr.reloadCameraControllerForPlayer(activePlayerObject, true);

        // ActiveCPU tells Update whether to run the CPU state machine.
        if (activePlayerObject.IsHuman)
        {
            GameState.Instance.ActiveCPU = false;
        }
        else
        {
            GameState.Instance.ActiveCPU = true;
            activeCPUObject = this.activePlayerObject.gameObject.GetComponent<PlayerCPU>();
        }
        GameContr.updatePlayersGUI(activePlayer);
        // The first-break flow mode is set on GameState before the white ball is respawned, and
        // the controller then switches to aiming.
        GameState.Instance.setCurrentGameFlowMode(Enums.GameflowMode.M_SET_FIRST);
        CameraContr.respawnWhiteAndRefreshSliders(true);
        GameContr.GUIContr.setBall();

        GameState.Instance.FirstState = false;

        GameState.Instance.SoundsEnabled = true;
        GameContr.switchMode(Enums.GameflowMode.M_AIMING);
        this.startTime = Time.time;

        afterShotCamera = CameraContr.afterShotCamera.GetComponent<AfterShotCamera>();

        if(!this.activePlayerObject.IsHuman)
        {
            this.CPUPlayerEventTime = Time.time;
            this.modeCPU = Enums.CPUMode.NONE;
            this.AISetMode = true;
        }

        this.lastAddedTime = Time.time;

        this.playerPrefsStartTime = 0.0f;
        // Snapshot of total play time; the game time shown at the end is measured from this value.
        this.playerPrefsStartTime = PlayerPrefs.GetFloat("stats_time", 0.0f);
    }

    // Update is called once per frame
    void Update()
    {
        // The P key toggles the time scale between 0 and 1.
        if (Input.GetKeyDown("p"))
        {
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
            }
            else
            {
                Time.timeScale = 0;
            }
        }    

        // Polls only while balls are flagged as moving, at most once per checkInterval. Any
        // movement cancels the stillness timer, stillness starts it, and stillness still present
        // breakDuration later ends the turn. Example: with checkInterval 0.5 and breakDuration 1,
        // if the balls stop by the check at 12.0, the timer starts then and prepareStop runs at
        // the check near 13.0.
        if (getBallsMoving() && Time.time >= (this.lastMovementCheckTime + this.checkInterval))
        {
            if (checkBallsMovement())
            {
                if (turnStopActive)
                {
                    turnStopActive = false;
                    turnStop = 0;
                }
            }
            else
            {
                if (turnStopActive == false)
                {
                    turnStop = Time.time;
                    turnStopActive = true;
                }
                else if (Time.time >= (turnStop + breakDuration))
                {
                    prepareStop();
                }
            }
        }

        // The CPU takes one step per 1.5 s. NONE computes the shot; CALCULATE goes to SET (placing
        // the ball) when AISetMode is on, otherwise to AIM. SET goes to AIM, and AIM fires through
        // the GUI controller and clears ActiveCPU. TWEEN has no branch, so the machine waits there
        // until endCPUTweenAndShoot moves it on.
        if (GameState.Instance.ActiveCPU && Time.time > this.CPUPlayerEventTime + 1.5f)
        {
            this.CPUPlayerEventTime = Time.time;
            if (this.modeCPU == Enums.CPUMode.NONE)
            {
                this.modeCPU = Enums.CPUMode.CALCULATE;
                // Ball placement is needed only in the foul and first-break flow modes.
                if (GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_SET_FAUL || GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_SET_FIRST)
                {
                    this.AISetMode = true;
                }
                else
                {
                    this.AISetMode = false;
                }
                this.AIC.doAIStuff(this.activeCPUObject.LevelAI, GameContr.getPlayerLead(activePlayer));
            }
            else if (this.modeCPU == Enums.CPUMode.CALCULATE)
            {
                if (this.AISetMode)
                {
                    this.modeCPU = Enums.CPUMode.SET;
                    this.AIC.setDirectionAfterSet(this.activeCPUObject.LevelAI, GameContr.getPlayerLead(activePlayer));
                    this.AISetMode = false;
                }
                else
                {
                    this.modeCPU = Enums.CPUMode.AIM;

                }
            }
            else if (this.modeCPU == Enums.CPUMode.SET)
            {
                this.modeCPU = Enums.CPUMode.AIM;
            }
            else if (this.modeCPU == Enums.CPUMode.AIM)
            {
                this.modeCPU = Enums.CPUMode.READY;
                GameState.Instance.ActiveCPU = false;
                GameContr.GUIContr.shoot();

            }
        }
    }

    /// <summary>
    /// Called once per turn from Update after the balls have settled.
    /// </summary>
    private void prepareStop()
    {
        this.setBallsMoving(false);
        this.turnNumber += 1;
        this.turnStop = 0;
        this.turnStopActive = false;
        
        // The collision list is read to get the result before it is cleared for the next shot.
        Enums.TurnResult result = GameContr.checkResultOfTurn(this.collisions, activePlayer);
        GameState.Instance.setCurrentTurnResult(result);
        this.clearCollisions();
        GameContr.toggleBallsInterpolate(true, "", false);

        // Popups and stats are skipped in the tutorial. NextFoul re-enables reset, counts a foul
        // for a human at index 0 and shows a foul popup; Same praises a human player.
        if (GameState.Instance.GameRules != Enums.Rules.Tutorial)
        {
            switch (result)
            {
                case Enums.TurnResult.Next:
                    break;
                case Enums.TurnResult.Same:
                    if (activePlayerObject.IsHuman)
                    {
                        GameState.Instance.showPopUp("Well done!", PopUpType.positive, 2.0f);
                    }
                    break;
                case Enums.TurnResult.NextFoul:
                    GameState.Instance.ResetEnabled = true;
                    if (activePlayer == 0 && activePlayerObject.IsHuman)
                    {
                        GameState.Instance.Stats.increaseIntInUserPrefs("stats_fauls", 1);
                    }
                    GameState.Instance.showPopUp("FAUL!", PopUpType.negative, 2.0f);
                    break;
                // saveGameEnd is told whether player 0 won (a win by player 0 or a loss by the
                // other player) and whether the player after the active one is not human.
                case Enums.TurnResult.Win:
                    if (activePlayer == 0)
                    {
                        if (GameContr.getPlayerAtIndex(GameContr.getNextPlayerIndex(activePlayer)).IsHuman)
                        {
                            GameState.Instance.Stats.saveGameEnd(GameState.Instance.GameRules, true, false);
                        }
                        else
                        {
                            GameState.Instance.Stats.saveGameEnd(GameState.Instance.GameRules, true, true);
                        }
                    }
                    else
                    {
                        if (GameContr.getPlayerAtIndex(GameContr.getNextPlayerIndex(activePlayer)).IsHuman)
                        {
                            GameState.Instance.Stats.saveGameEnd(GameState.Instance.GameRules, false, false);
                        }
                        else
                        {
                            GameState.Instance.Stats.saveGameEnd(GameState.Instance.GameRules, false, true);
                        }
                    }
                    break;
                case Enums.TurnResult.Loose:
                    if (activePlayer == 0)
                    {
                        if (GameContr.getPlayerAtIndex(GameContr.getNextPlayerIndex(activePlayer)).IsHuman)
                        {
                            GameState.Instance.Stats.saveGameEnd(GameState.Instance.GameRules, false, false);
                        }
                        else
                        {
                            GameState.Instance.Stats.saveGameEnd(GameState.Instance.GameRules, false, true);
                        }
                    }
                    else
                    {
                        if (GameContr.getPlayerAtIndex(GameContr.getNextPlayerIndex(activePlayer)).IsHuman)
                        {
                            GameState.Instance.Stats.saveGameEnd(GameState.Instance.GameRules, true, false);
                        }
                        else
                        {
                            GameState.Instance.Stats.saveGameEnd(GameState.Instance.GameRules, true, true);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        // Only Next and NextFoul hand the turn over and reset the combo; Same keeps the current
        // player.
        if (result == Enums.TurnResult.NextFoul || result == Enums.TurnResult.Next)
        {
            this.activePlayer = GameContr.getNextPlayerIndex(activePlayer);
            this.activePlayerObject = GameContr.getPlayerAtIndex(activePlayer);
            GameState.Instance.CurrentCombo = 0;
        }
        else if (result == Enums.TurnResult.Loose || result == Enums.TurnResult.Win)
        {
            // At game end, this adds the remaining play time, formats this match's duration from
            // the snapshot, shows the result popup, and then pauses and marks the game finished.
            // The return skips the respawns and mode switch below.
            GameState.Instance.Stats.increaseFloatInUserPrefs("stats_time", Time.time - this.lastAddedTime);
            this.lastAddedTime = Time.time;

            float gameTime = 0.0f;
            gameTime = PlayerPrefs.GetFloat("stats_time", 0.0f);
            gameTime -= this.playerPrefsStartTime;

            string timeInFormat = this.formatTime(gameTime);

            if (gameTime < 0.0f)
            {
                gameTime = 0.0f;
            }

            // Lite builds show an interstitial ad when the game ends.
            if (GameState.Instance.Lite)
            {
                Chartboost.CBBinding.showInterstitial(null);
            }

            // A human winner is named as the winner and a CPU winner's opponent as the loser. On a
            // loss, a human opponent is named the winner; otherwise the active player is named the
            // loser.
            if (result == Enums.TurnResult.Win)
            {
                if (activePlayerObject.IsHuman)
                {
                    GameState.Instance.showBlackPopUp(activePlayerObject.name + " WIN!", "Game time: " + timeInFormat + "\n\nWould you like to play again?", PopUpType.positive, this.GameContr.GUIContr.gameObject, this.GameContr.gameObject,
                            "exitToMenu", "rematch", "Main Menu", "Rematch");
                }
                else
                {
                    GameState.Instance.showBlackPopUp(this.GameContr.getPlayerAtIndex(GameContr.getNextPlayerIndex(activePlayer)).name + " LOOSE!", "Game time: " + timeInFormat + "\n\nWould you like to play again?", PopUpType.negative, this.GameContr.GUIContr.gameObject, this.GameContr.gameObject,
                            "exitToMenu", "rematch", "Main Menu", "Rematch");
                }
            }
            else
            {
                if (this.GameContr.getPlayerAtIndex(GameContr.getNextPlayerIndex(activePlayer)).IsHuman)
                {
                    GameState.Instance.showBlackPopUp(this.GameContr.getPlayerAtIndex(GameContr.getNextPlayerIndex(activePlayer)).name + " WIN!", "Game time: " + timeInFormat + "\n\nWould you like to play again?", PopUpType.positive, this.GameContr.GUIContr.gameObject, this.GameContr.gameObject,
                            "exitToMenu", "rematch", "Main Menu", "Rematch");
                }
                else
                {
                    GameState.Instance.showBlackPopUp(activePlayerObject.name + " LOOSE!", "Game time: " + timeInFormat + "\n\nWould you like to play again?", PopUpType.negative, this.GameContr.GUIContr.gameObject, this.GameContr.gameObject,
                            "exitToMenu", "rematch", "Main Menu", "Rematch");
                }
            }

            GameState.Instance.togglePause(true);
            GameState.Instance.GameFinished = true;

            return;
        }

        GameContr.updatePlayersGUI(activePlayer);

        // A CPU player restarts the state machine from NONE with a fresh clock.
        if (!this.activePlayerObject.IsHuman)
        {
            GameState.Instance.ActiveCPU = true;
            this.activeCPUObject = this.activePlayerObject.gameObject.GetComponent<PlayerCPU>();
            this.modeCPU = Enums.CPUMode.NONE;
            this.CPUPlayerEventTime = Time.time;
        }
        this.shootingScript.performStop();

        // Nine-ball puts ball 9 back at (0, 0, TableHeight / 4) whenever getBallWithNumber returns
        // it. Eight-ball and ten-ball do the same with ball 8 on Next, NextFoul or Same.
        if (GameState.Instance.GameRules == Enums.Rules.NineBall)
        {
            BallScript nineBall = GameContr.getBallWithNumber(9);
            if (nineBall != null)
            {
                GameContr.respawnBall(nineBall, new Vector3(0f, 0f, GameContr.TableHeight / 4));
            }
        }
        else if (GameState.Instance.GameRules == Enums.Rules.EightBall || GameState.Instance.GameRules == Enums.Rules.TenBall)
        {
            if (result == Enums.TurnResult.Next || result == Enums.TurnResult.NextFoul || result == Enums.TurnResult.Same)
            {
                BallScript eightBall = GameContr.getBallWithNumber(8);
                if (eightBall != null)
                {
                    GameContr.respawnBall(eightBall, new Vector3(0f, 0f, GameContr.TableHeight / 4));
                }
            }
        }

        print("Turn controller calling switchmode: ");
        // After a foul, the incoming player places the cue ball: in first-break mode while it is
        // still the first move outside the tutorial, otherwise in foul mode. The white ball is
        // then respawned. In the tutorial, step 7 forces ball placement and unlocks the next step.
        if (result == Enums.TurnResult.NextFoul)
        {
            if (GameState.Instance.IsFirstMove && GameState.Instance.GameRules != Enums.Rules.Tutorial)
            {
                GameContr.switchMode(Enums.GameflowMode.M_SET_FIRST);
            }
            else
            {
                GameContr.switchMode(Enums.GameflowMode.M_SET_FAUL);
            }
            this.CameraContr.respawnWhiteAndRefreshSliders(false);
        }
        else if (GameState.Instance.GameRules == Enums.Rules.Tutorial)
        {
            if (TutorialState.Instance.Step == 7)
            {
                TutorialState.Instance.StepChangeEnabled = true;
                GameContr.switchMode(Enums.GameflowMode.M_SET_FAUL);
            }
            else
            {
                GameContr.switchMode(Enums.GameflowMode.M_AIMING);
            }
        }
        else
        {
            GameContr.switchMode(Enums.GameflowMode.M_AIMING);
        }
    }
    /// <summary>
    /// Formats seconds as "mm : ss", adding an hours prefix when hours are nonzero. For example,
    /// 3725.4 gives h 1, m 2 and s 5, so the result is "1 : 02 : 05".
    /// </summary>
    private string formatTime(float time)
    {
        int h = (int)time / 3600;
        time = time % 3600;
        int m = (int)time / 60;
        time = time % 60;
        int s = (int)time;

        string timeInFormat = m + " : " + (s < 10 ? "0" : "") + s;
        if (m < 10)
        {
            timeInFormat = "0" + timeInFormat;
        }
        if (h != 0)
        {
            timeInFormat = h + " : " + timeInFormat;
        }
        return timeInFormat;
    }

    /// <summary>
    /// Returns null when no game controller is assigned.
    /// </summary>
    private BasePlayer getPlayerByIndex(int index)
    {
        if (this.GameContr == null)
        {
            return null;
        }
        return this.GameContr.getPlayerAtIndex(index);
    }

    public BasePlayer getActivePlayer()
    {
        return this.activePlayerObject;
    }

    /// <summary>
    /// Appends one record per reported contact, in call order and without removing duplicates;
    /// prepareStop reads the list and then empties it.
    /// </summary>
    public void addCollision(GameObject GO1, GameObject GO2, float hitTime)
    {
        CollisionRecord record = new CollisionRecord();
        record.object1 = GO1;
        record.object2 = GO2;
        record.collisionTime = hitTime;
        this.collisions.Add(record);
    }

    /// <summary>
    /// Empties the existing list in place, creating one only if none exists, so a list obtained
    /// through Collisions sees the clearing too.
    /// </summary>
    public void clearCollisions()
    {
        if (this.collisions == null)
        {
            this.collisions = new List<CollisionRecord>();
        }
        else
        {
            this.collisions.RemoveRange(0, this.collisions.Count);
        }
    }

    public void correctPosition()
    {
        // Passes all-zero arguments to the main camera's rotateObject.
        this.mainCamera.rotateObject(0f, 0f, 0f, 0f, 0f);
    }

    /// <summary>
    /// Puts the CPU machine into TWEEN, where Update takes no further steps until
    /// endCPUTweenAndShoot is called.
    /// </summary>
    public void startCPUTween()
    {
        this.modeCPU = Enums.CPUMode.TWEEN;
        this.CPUPlayerEventTime = Time.time;
    }

    /// <summary>
    /// Ignored unless the mode is TWEEN. It then moves to AIM and restarts the clock, so the shot
    /// fires about 1.5 s later.
    /// </summary>
    public void endCPUTweenAndShoot()
    {
        if (this.modeCPU != Enums.CPUMode.TWEEN)
        {
            return;
        }
        this.modeCPU = Enums.CPUMode.AIM;
        this.CPUPlayerEventTime = Time.time;
    }

    /// <summary>
    /// The properties below read and write turn state with no checks, bypassing the bookkeeping
    /// done in Start and prepareStop.
    /// </summary>
    public int ActivePlayer
    {
        get { return activePlayer; }
        set { activePlayer = value; }
    }
    
    public BasePlayer ActivePlayerObject
    {
        get { return activePlayerObject; }
        set { activePlayerObject = value; }
    }

    public PlayerCPU ActiveCPUObject
    {
        get { return activeCPUObject; }
        set { activeCPUObject = value; }
    }

    public bool BallsMoving
    {
        get { return ballsMoving; }
        set { ballsMoving = value; }
    }

    public float BreakDuration
    {
        get { return breakDuration; }
        set { breakDuration = value; }
    }

    public float CheckInterval
    {
        get { return checkInterval; }
        set { checkInterval = value; }
    }

    public List<CollisionRecord> Collisions
    {
        get { return collisions; }
        set { collisions = value; }
    }

    public float LastMovementCheckTime
    {
        get { return lastMovementCheckTime; }
        set { lastMovementCheckTime = value; }
    }

    public int NextPlayer
    {
        get { return nextPlayer; }
        set { nextPlayer = value; }
    }

    public shooting ShootingScript
    {
        get { return shootingScript; }
        set { shootingScript = value; }
    }

    public int TurnNumber
    {
        get { return turnNumber; }
        set { turnNumber = value; }
    }

    public float TurnStop
    {
        get { return turnStop; }
        set { turnStop = value; }
    }

    public bool TurnStopActive
    {
        get { return turnStopActive; }
        set { turnStopActive = value; }

    }

    public bool TurnStopProtection
    {
        get { return turnStopProtection; }
        set { turnStopProtection = value; }
    }

    public Enums.CPUMode ModeCPU
    {
        get { return modeCPU; }
        set { modeCPU = value; }
    }
}
