/*
 * Holds the menu's chosen match options and both players' settings as plain fields with no
 * validation. Getter/setter methods and properties share the same backing fields, so a value
 * written through one is read back through the other. Awake builds two MyPlayerSettings with fixed
 * defaults, so other components should read player1 and player2 only after it has run. setPlayer1
 * and setPlayer2 swap in whole objects, which discards those defaults.
 */
using UnityEngine;

public class MenuSettings : MonoBehaviour {
	
	/// <summary>
	/// Written only by SET_LITE and read only by GET_LITE; it is false until SET_LITE is called.
	/// </summary>
	private bool LITE;
	
	
	private Enums.TableType tableType;
	private Enums.Rules rules;
	private Enums.Difficulty difficulty;
	/// <summary>
	/// Awake does not assign these strings or the theme arrays below, so they stay null until a
	/// caller sets them through their properties.
	/// </summary>
	private string tableTheme;
	private string ballTheme;
	private string pocketSize;
	
	private string[] themes;
	/// <summary>
	/// Index into themes; nothing here checks it against the array's length.
	/// </summary>
	private int currentTheme;
	
	private string[] ballThemes;	
	private int currentBallTheme;
	
	private float brightness;
	private float music;
	private float sound;
	public MyPlayerSettings player1;
	public MyPlayerSettings player2;
	
	private int lastBreakingPlayer;
	private bool shouldChangeBreakingPlayer;
	
	/// <summary>
	/// Awake runs before any Start, so both player objects exist by the time other components
	/// start. Player 1 gets sensitivity 0.4, easy difficulty and glow on. Player 2 gets 0.7, normal
	/// difficulty and glow off. Their camera and aiming options are the same.
	/// </summary>
	private void Awake (){
		print ("menusettings Awake");
		player1 = new MyPlayerSettings ();
		player2 = new MyPlayerSettings ();
		
		player1.setAfterShotMode (Enums.AfterShotMode.StayInPlace);
		player1.setFreeCameraEnabled (true);
		player1.setCameraEnabledX (true);
		player1.setCameraEnabledY (true);
		player1.setCameraEnabledZ (true);
		player1.setAimingMode (Enums.AimingMode.Max);
		player1.setInvert (1);
		player1.setSensitivityLevel (0.4f);
		
		player1.setHuman (true);
		player1.setName ("Player 1");
		player1.setDifficulty (Enums.Difficulty.easy);
		player1.setGlow (true);
		
		player2.setAfterShotMode (Enums.AfterShotMode.StayInPlace);
		player2.setFreeCameraEnabled (true);
		player2.setCameraEnabledX (true);
		player2.setCameraEnabledY (true);
		player2.setCameraEnabledZ (true);
		player2.setAimingMode (Enums.AimingMode.Max);
		player2.setInvert (1);
		player2.setSensitivityLevel (0.7f);
		
		player2.setHuman (true);
		player2.setName ("Player 2");
		player2.setDifficulty (Enums.Difficulty.normal);
		player2.setGlow (false);
		
		// difficulty is not assigned here, so it holds the enum's zero value until setDifficulty
		// or Difficulty changes it.
		tableType = Enums.TableType.Normal;
		rules = Enums.Rules.TenBall;
		
		brightness = 0.5f;
		sound = 1f;
		music = 1f;
		
		// The first break belongs to player index 0 and no change is pending; the class only
		// stores these values, and callers decide when to change them.
		lastBreakingPlayer = 0;
		shouldChangeBreakingPlayer = false;
	}
	
	public void setHumanPlayer1 (bool human){
		player1.setHuman (human);
	}
	public void setHumanPlayer2 (bool human){
		player2.setHuman (human);
	}
	public Enums.TableType getTableType (){
		return tableType;
	}
	public void setTableType (Enums.TableType tableType){
		this.tableType = tableType;
	}
	
	public Enums.Rules getRules (){
		return rules;
	}
	public void setRules (Enums.Rules rules){
		this.rules = rules;
	}
	
	public Enums.Difficulty getDifficulty (){
		return difficulty;
	}
	public void setDifficulty (Enums.Difficulty difficulty){
		this.difficulty = difficulty;
	}
	
	public MyPlayerSettings getPlayer1 (){
		return player1;
	}
	public void setPlayer1 (MyPlayerSettings player){
		player1 = player;
	}
	
	public MyPlayerSettings getPlayer2 (){
		return player2;
	}
	public void setPlayer2 (MyPlayerSettings player){
		player2 = player;
	}
	
	/// <summary>
	/// Reads and writes the same field as getDifficulty and setDifficulty, so the two routes are
	/// interchangeable.
	/// </summary>
	public Enums.Difficulty Difficulty {
		get {
			return difficulty;
		}
		set {
			difficulty = value;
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
	
	public Enums.TableType TableType {
		get {
			return tableType;
		}
		set {
			tableType = value;
		}
	}
	
	public string BallTheme {
		get {
			return ballTheme;
		}
		set {
			ballTheme = value;
		}
	}
	
	public string PocketSize {
		get {
			return pocketSize;
		}
		set {
			pocketSize = value;
		}
	}
	
	public string TableTheme {
		get {
			return tableTheme;
		}
		set {
			tableTheme = value;
		}
	}
	
	public float Brightness {
		get {
			return brightness;
		}
		set {
			brightness = value;
		}
	}
	
	public float Music {
		get {
			return music;
		}
		set {
			music = value;
		}
	}
	
	public float Sound {
		get {
			return sound;
		}
		set {
			sound = value;
		}
	}
	
	public string[] Themes {
		get {
			return themes;
		}
		set {
			themes = value;
		}
	}
	
	public int CurrentTheme {
		get {
			return currentTheme;
		}
		set {
			currentTheme = value;
		}
	}

	
	public string[] BallThemes {
		get {
			return ballThemes;
		}
		set {
			ballThemes = value;
		}
	}
	
	
	public int CurrentBallTheme {
		get {
			return currentBallTheme;
		}
		set {
			currentBallTheme = value;
		}
	}
	
	public int LastBreakingPlayer {
		get {
			return lastBreakingPlayer;
		}
		set {
			lastBreakingPlayer = value;
		}
	}
	
	public bool ShouldChangeBreakingPlayer {
		get {
			return shouldChangeBreakingPlayer;
		}
		set {
			shouldChangeBreakingPlayer = value;
		}
	}

	
	public void SET_LITE (bool lite){
		LITE = lite;
	}
	
	public bool GET_LITE (){
		return LITE;
	}
	
	
}
