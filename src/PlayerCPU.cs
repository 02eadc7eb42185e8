/*
 * Computer player: a BasePlayer that also keeps a difficulty and an AILevel built from it, and
 * resets invert to 1 in Start, overriding any earlier value.
 */
using UnityEngine;

public class PlayerCPU : BasePlayer
{
	// Use this for initialization
	private void Start()
	{
		invert = 1;
	}
	
	private Enums.Difficulty difficultyAI;
	private AILevel levelAI;
	
	public void createAIParamsForDifficulty(Enums.Difficulty difficulty, bool considerResult)
	{
		difficultyAI = difficulty;
		levelAI = new AILevel(difficulty, considerResult);
	}
	
	public Enums.Difficulty DifficultyAI
	{
		get { return difficultyAI; }
		set { difficultyAI = value; }
	}
	
	public AILevel LevelAI
	{
		get { return levelAI; }
		set { levelAI = value; }
	}

}
