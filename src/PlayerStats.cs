/*
 * Tracks lifetime statistics for 8-, 9- and 10-ball: games and wins overall and against the CPU,
 * games started, combos, shot accuracy, fouls and play time. Values live in two places: in-memory
 * fields, changed by the add methods, the properties and setStats, and PlayerPrefs keys named
 * "stats_" plus counter and rule suffix. loadFromUserPrefs and saveToUserPrefs copy the counters
 * between the two; accuracy itself is recomputed, not stored. saveGameEnd and tryToSaveCombo
 * update stored keys directly without touching the fields. initializeStats writes every key once,
 * guarded by a stored flag.
 */
using UnityEngine;

public class PlayerStats
{
	// Games played
	private int games_8ball;
	private int games_9ball;
	private int games_10ball;
	
	private int games_CPU_8ball;
	private int games_CPU_9ball;
	private int games_CPU_10ball;
	
	// Won
	private int won_CPU_8ball;
	private int won_CPU_9ball;
	private int won_CPU_10ball;
	
	// Started the game
	private int started_8ball;
	private int started_9ball;
	private int started_10ball;
	
	// Won
	private int won_8ball;
	private int won_9ball;
	private int won_10ball;

	// Accuracy
	private float accuracy;
	/// <summary>
	/// Accuracy is pocketed divided by hits; these two counts are what get saved, and accuracy is
	/// rebuilt from them on load.
	/// </summary>
	private int ballsPocketed;
	private int ballHits;
	
	// Combo
	private int combo_8ball;
	private int combo_9ball;
	private int combo_10ball;
	
	// Fauls
	private int fauls;

	// Time played
	private float time;
	
	/// <summary>
	/// Explicitly zeroes every counter, the same values C# gives fields by default; initializeStats
	/// writes these zeros as first-time values.
	/// </summary>
	public PlayerStats()
	{
		// Games
		games_8ball  = 0;
		games_9ball  = 0;
		games_10ball = 0;
		
		games_CPU_8ball  = 0;
		games_CPU_9ball  = 0;
		games_CPU_10ball = 0;
		
		// Won
		won_8ball  = 0;
		won_9ball  = 0;
		won_10ball = 0;

		won_CPU_8ball  = 0;
		won_CPU_9ball  = 0;
		won_CPU_10ball = 0;
		
		// Start
		started_8ball = 0;
		started_9ball = 0;
		started_10ball = 0;
		
		// Accuracy
		accuracy = 0;
		ballsPocketed = 0;
		ballHits = 0;
		
		// Combo
		combo_8ball = 0;
		combo_9ball = 0;
		combo_10ball = 0;
		
		// Fauls
		fauls = 0;

		// Time
		time = 0;
	}
	
	// When user finish game or quit
	public void add8ball(bool win)
	{
		// Only the overall counters change; the CPU and started counters are not touched here.
		games_8ball++;
		if (win)
			won_8ball++;
	}
	
	public void add9ball(bool win)
	{
		games_9ball++;
		if (win)
			won_9ball++;
	}
	
	public void add10ball(bool win)
	{
		games_10ball++;
		if (win)
			won_10ball++;
	}
	
	public void addHit(bool ballPocketed)
	{
		// Hits are counted before dividing, so the divisor is at least 1; e.g. 3 pocketed out of 4
		// hits gives 0.75.
		ballHits++;
		if (ballPocketed)
			ballsPocketed++;
		
		accuracy = (float)ballsPocketed/(float)ballHits;
	}
	
	public void addFaul()
	{
		fauls++;
	}
	
	public void addCombo8ball()
	{
		// Adds one to the in-memory count, whereas tryToSaveCombo keeps the longest run under the
		// same key. saveToUserPrefs writes this count over that key, so whichever call runs last
		// decides what stays stored.
		combo_8ball++;
	}
	
	public void addCombo9ball()
	{
		combo_9ball++;
	}
	
	public void addCombo10ball()
	{
		combo_10ball++;
	}
	
	public void increaseIntInUserPrefs(string key, int val)
	{
		// A missing key reads as 0, so the first call stores val itself; e.g. stored 3 plus 1
		// writes 4.
		int stored = PlayerPrefs.GetInt(key, 0);
		stored += val;
		PlayerPrefs.SetInt(key, stored);
	}
	
	public void increaseFloatInUserPrefs(string key, float val)
	{
		// Same read-add-write as the integer version, on a float key.
		float stored = PlayerPrefs.GetFloat(key, 0);
		stored += val;
		PlayerPrefs.SetFloat(key, stored);
	}

	public void setStats(PlayerStats stats)
	{
		// C# allows reading another instance's private fields here; a null argument throws
		// NullReferenceException at the first access.
		games_8ball = stats.games_8ball;
		games_9ball = stats.games_9ball;
		games_10ball = stats.games_10ball;
		
		won_8ball = stats.won_8ball;
		won_9ball = stats.won_9ball;
		won_10ball = stats.won_10ball;
		
		games_CPU_8ball = stats.games_CPU_8ball;
		games_CPU_9ball = stats.games_CPU_9ball;
		games_CPU_10ball = stats.games_CPU_10ball;
		
		won_CPU_8ball = stats.won_CPU_8ball;
		won_CPU_9ball = stats.won_CPU_9ball;
		won_CPU_10ball = stats.won_CPU_10ball;
		
		started_8ball = stats.started_8ball;
		started_9ball = stats.started_9ball;
		started_10ball = stats.started_10ball;
		
		accuracy = stats.accuracy;
		ballsPocketed = stats.ballsPocketed;
		ballHits = stats.ballHits;
		
		combo_8ball = stats.combo_8ball;
		combo_9ball = stats.combo_9ball;
		combo_10ball = stats.combo_10ball;
			
		fauls = stats.fauls;
		
		time = stats.time;
	}
	
	/// <summary>
	/// GetInt and GetFloat without a default return 0 for keys never written, so loading before
	/// anything is saved yields zeros.
	/// </summary>
	public void loadFromUserPrefs()
	{
		// Games
		games_8ball = PlayerPrefs.GetInt("stats_games_8ball");
		games_9ball = PlayerPrefs.GetInt("stats_games_9ball");
		games_10ball = PlayerPrefs.GetInt("stats_games_10ball");
		
		games_CPU_8ball = PlayerPrefs.GetInt("stats_games_CPU_8ball");
		games_CPU_9ball = PlayerPrefs.GetInt("stats_games_CPU_9ball");
		games_CPU_10ball = PlayerPrefs.GetInt("stats_games_CPU_10ball");
		
		// Started
		started_8ball  = PlayerPrefs.GetInt("stats_started_8ball");
		started_9ball  = PlayerPrefs.GetInt("stats_started_9ball");
		started_10ball = PlayerPrefs.GetInt("stats_started_10ball");
		
		// Won
		won_8ball = PlayerPrefs.GetInt("stats_won_8ball");
		won_9ball = PlayerPrefs.GetInt("stats_won_9ball");
		won_10ball = PlayerPrefs.GetInt("stats_won_10ball");
		
		won_CPU_8ball = PlayerPrefs.GetInt("stats_won_CPU_8ball");
		won_CPU_9ball = PlayerPrefs.GetInt("stats_won_CPU_9ball");
		won_CPU_10ball = PlayerPrefs.GetInt("stats_won_CPU_10ball");

		// Combo
		combo_8ball = PlayerPrefs.GetInt("stats_combo_8ball");
		combo_9ball = PlayerPrefs.GetInt("stats_combo_9ball");
		combo_10ball= PlayerPrefs.GetInt("stats_combo_10ball");
		
		// Accuracy
		ballHits      = PlayerPrefs.GetInt("stats_ballHits");
		ballsPocketed = PlayerPrefs.GetInt("stats_ballsPocketed");
		// With no hits, accuracy keeps its current value instead of dividing by zero; on a fresh
		// instance that value is 0.
		if (ballHits > 0)
			accuracy = (float)ballsPocketed/(float)ballHits;
		
		// Fauls
		fauls = PlayerPrefs.GetInt("stats_fauls");

		// Time
		time = PlayerPrefs.GetFloat("stats_time");
	}
	
	public void tryToSaveCombo(Enums.Rules rules, int cnt)
	{
		int ballCnt = 0;
		string ruleText = string.Empty;
		if (rules == Enums.Rules.EightBall)
			ruleText = "8ball";
		else if (rules == Enums.Rules.NineBall)
			ruleText = "9ball";
		else if (rules == Enums.Rules.TenBall)
			ruleText = "10ball";
	
		// Reads the best count stored for this rule; a missing key gives 0.
		ballCnt = PlayerPrefs.GetInt("stats_combo_"+ruleText);
		
		// Only a strictly larger run is written: with 5 stored, cnt 5 leaves 5 and cnt 6 stores 6.
		// The in-memory combo field is not updated.
		if (cnt > ballCnt)
			PlayerPrefs.SetInt("stats_combo_"+ruleText, cnt);
	}
	
	public void saveGameEnd(Enums.Rules rules, bool won, bool vsCPU)
	{
		string ruleText = string.Empty;
		if (rules == Enums.Rules.EightBall)
			ruleText = "8ball";
		else if (rules == Enums.Rules.NineBall)
			ruleText = "9ball";
		else if (rules == Enums.Rules.TenBall)
			ruleText = "10ball";
		
		// A game is always counted overall, even against the CPU: a won 9-ball game against the
		// CPU adds 1 to stats_games_9ball, stats_won_9ball, stats_games_CPU_9ball and
		// stats_won_CPU_9ball.
		increaseIntInUserPrefs("stats_games_"+ruleText, 1);
		
		if (won)
			increaseIntInUserPrefs("stats_won_"+ruleText, 1);
		
		if (vsCPU)
		{
			increaseIntInUserPrefs("stats_games_CPU_"+ruleText, 1);
			if (won)
				increaseIntInUserPrefs("stats_won_CPU_"+ruleText, 1);
		}
	}

	
	/// <summary>
	/// Overwrites the stored keys with the in-memory values, so increments made by saveGameEnd or
	/// tryToSaveCombo are replaced unless the fields were reloaded from PlayerPrefs after those
	/// increments.
	/// </summary>
	public void saveToUserPrefs()
	{	
		// Games
		PlayerPrefs.SetInt("stats_games_CPU_8ball", games_CPU_8ball);
		PlayerPrefs.SetInt("stats_games_CPU_9ball", games_CPU_9ball);
		PlayerPrefs.SetInt("stats_games_CPU_10ball", games_CPU_10ball);
		
		PlayerPrefs.SetInt("stats_games_8ball", games_8ball);
		PlayerPrefs.SetInt("stats_games_9ball", games_9ball);
		PlayerPrefs.SetInt("stats_games_10ball", games_10ball);
		
		// Started
		PlayerPrefs.SetInt("stats_started_8ball", started_8ball);
		PlayerPrefs.SetInt("stats_started_9ball", started_9ball);
		PlayerPrefs.SetInt("stats_started_10ball", started_10ball);
		
		// Won
		PlayerPrefs.SetInt("stats_won_8ball", won_8ball);
		PlayerPrefs.SetInt("stats_won_9ball", won_9ball);
		// Keys are written in mixed order, but each key gets the field with the matching name.
		PlayerPrefs.SetInt("stats_won_CPU_10ball", won_CPU_10ball);
		
		PlayerPrefs.SetInt("stats_won_CPU_8ball", won_CPU_8ball);
		PlayerPrefs.SetInt("stats_won_CPU_9ball", won_CPU_9ball);
		PlayerPrefs.SetInt("stats_won_10ball", won_10ball);
		
		// Combo
		PlayerPrefs.SetInt("stats_combo_8ball", combo_8ball);
		PlayerPrefs.SetInt("stats_combo_9ball", combo_9ball);
		PlayerPrefs.SetInt("stats_combo_10ball", combo_10ball);
		
		// Accuracy
		PlayerPrefs.SetInt("stats_ballHits", ballHits);
		PlayerPrefs.SetInt("stats_ballsPocketed", ballsPocketed);
		
		// Fauls
		PlayerPrefs.SetInt("stats_fauls", fauls);

		// Time
		PlayerPrefs.SetFloat("stats_time", time);
	}
	
	public void initializeStats()
	{		
		// Once the stored flag reads "true", the method returns at once and leaves stored
		// statistics alone. Otherwise it writes the current fields, all zero on a new instance, as
		// starting values for every key.
		string stats = PlayerPrefs.GetString("stats_initialized");
		
		if (stats != null && stats == "true")
			return;
		
		// Games
		PlayerPrefs.SetInt("stats_games_CPU_8ball", games_CPU_8ball);
		PlayerPrefs.SetInt("stats_games_CPU_9ball", games_CPU_9ball);
		PlayerPrefs.SetInt("stats_games_CPU_10ball", games_CPU_10ball);
		
		PlayerPrefs.SetInt("stats_games_8ball", games_8ball);
		PlayerPrefs.SetInt("stats_games_9ball", games_9ball);
		PlayerPrefs.SetInt("stats_games_10ball", games_10ball);
		
		// Started
		PlayerPrefs.SetInt("stats_started_8ball", started_8ball);
		PlayerPrefs.SetInt("stats_started_9ball", started_9ball);
		PlayerPrefs.SetInt("stats_started_10ball", started_10ball);
		
		// Won
		PlayerPrefs.SetInt("stats_won_8ball", won_8ball);
		PlayerPrefs.SetInt("stats_won_9ball", won_9ball);
		PlayerPrefs.SetInt("stats_won_10ball", won_10ball);

		// Combo
		PlayerPrefs.SetInt("stats_combo_8ball", combo_8ball);
		PlayerPrefs.SetInt("stats_combo_9ball", combo_9ball);
		PlayerPrefs.SetInt("stats_combo_10ball", combo_10ball);
		
		// Won
		PlayerPrefs.SetInt("stats_won_CPU_10ball", won_CPU_10ball);
		PlayerPrefs.SetInt("stats_won_CPU_8ball", won_CPU_8ball);
		PlayerPrefs.SetInt("stats_won_CPU_9ball", won_CPU_9ball);

		// Accuracy
		PlayerPrefs.SetInt("stats_ballHits", ballHits);
		PlayerPrefs.SetInt("stats_ballsPocketed", ballsPocketed);
		
		// Fauls
		PlayerPrefs.SetInt("stats_fauls", fauls);

		// Time
		PlayerPrefs.SetFloat("stats_time", time);

		// Set after all the counters, so a later call skips these writes.
		PlayerPrefs.SetString("stats_initialized", "true");
	}
	
	/// <summary>
	/// Setting Accuracy directly does not change BallHits or BallsPocketed; the next addHit
	/// recomputes it from them.
	/// </summary>
	public float Accuracy
	{
		get { return accuracy; }
		set { accuracy = value; }
	}
	
	public int BallHits
	{
		get { return ballHits; }
		set { ballHits = value; }
	}

	public int BallsPocketed
	{
		get { return ballsPocketed; }
		set { ballsPocketed = value; }
	}

	public int Combo10Ball
	{
		get { return combo_10ball; }
		set { combo_10ball = value; }
	}
	
	public int Combo8Ball
	{
		get { return combo_8ball; }
		set { combo_8ball = value; }
	}
	
	public int Combo9Ball
	{
		get { return combo_9ball; }
		set { combo_9ball = value; }
	}
	
	public int Fauls
	{
		get { return fauls; }
		set { fauls = value; }
	}
	
	public int Games10Ball
	{
		get { return games_10ball; }
		set { games_10ball = value; }
	}
	
	public int Games8Ball
	{
		get { return games_8ball; }
		set { games_8ball = value; }
	}
	
	public int Games9Ball
	{
		get { return games_9ball; }
		set { games_9ball = value; }
	}

	public int Won10Ball
	{
		get { return won_10ball; }
		set { won_10ball = value; }
	}
	
	public int Won8Ball
	{
		get { return won_8ball; }
		set { won_8ball = value; }
	}
	
	public int Won9Ball
	{
		get { return won_9ball; }
		set { won_9ball = value; }
	}
	
	public float Time
	{
		get { return time; }
		set { time = value; }
	}
	
	public int Started10Ball
	{
		get { return started_10ball; }
		set { started_10ball = value; }
	}
	
	public int Started8Ball
	{
		get { return started_8ball; }
		set { started_8ball = value; }
	}
	
	public int Started9Ball
	{
		get { return started_9ball; }
		set { started_9ball = value; }
	}

	public int GamesCPU10Ball
	{
		get { return games_CPU_10ball; }
		set { games_CPU_10ball = value; }
	}
	
	public int GamesCPU8Ball
	{
		get { return games_CPU_8ball; }
		set { games_CPU_8ball = value; }
	}
	
	public int GamesCPU9Ball
	{
		get { return games_CPU_9ball; }
		set { games_CPU_9ball = value; }
	}
	
	public int WonCPU10Ball
	{
		get { return won_CPU_10ball; }
		set { won_CPU_10ball = value; }
	}
	
	public int WonCPU8Ball
	{
		get { return won_CPU_8ball; }
		set { won_CPU_8ball = value; }
	}
	
	public int WonCPU9Ball
	{
		get { return won_CPU_9ball; }
		set { won_CPU_9ball = value; }
	}
}
