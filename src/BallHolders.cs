/*
 * Fills two rows of ball slots from the stored ball list. refresh picks each player's balls (every
 * ball in nine-ball, otherwise only that player's group once types are known), sorts them by
 * number and writes sprite name and alpha into the holder's UISprite children in order.
 * initializeGame, updateBalls and initializeBallType change the state and then call refresh, and
 * Player1OnlyBlack and Player2OnlyBlack read the same state.
 */
using UnityEngine;
using System.Collections.Generic;

// Pojemniki na bile graczy: kazdy gracz widzi bile swojej grupy (w 9-ball obaj wszystkie bile),
// wbite sa przygaszone. Sloty to UISprite'y - dzieci Player1Holder / Player2Holder, po kolei.
public class BallHolders : MonoBehaviour
{
	public GameObject Player1Holder;
	public GameObject Player2Holder;
	private static string BALL_SPRITE_PREFIX = "BALL ";
	private static float POCKETED_ALPHA = 0.2f;

	private bool initialized;
	private Enums.Rules rules;
	private bool typesKnown;
	/// <summary>
	/// Meaningful only while typesKnown is true.
	/// </summary>
	private bool player1Solid;
	private List<BallScript> balls = new List<BallScript>();

	// Wolane przy kazdej zmianie trybu gry - stan kasujemy tylko przy zmianie zasad.
	public void initializeGame(Enums.Rules rules)
	{
		if (initialized && this.rules == rules)
		{
			return;
		}
		initialized = true;
		this.rules = rules;
		typesKnown = false;
		refresh();
	}

	public void showGUI()
	{
		refresh();
		GUIAnimation animation = GetComponent<GUIAnimation>();
		if (animation != null && !animation.Show)
		{
			animation.showGUI(true);
		}
	}

	public void updateBalls(List<BallScript> balls)
	{
		// A copy, so later changes to the caller's list do not show until the next update.
		this.balls = new List<BallScript>(balls);
		refresh();
	}

	public void initializeBallType(bool player1Solid)
	{
		if (rules == Enums.Rules.NineBall)
		{
			return;		// w 9-ball nie ma grup
		}
		typesKnown = true;
		this.player1Solid = player1Solid;
		refresh();
	}

	public bool Player1OnlyBlack
	{
		get { return onlyBlack(true); }
	}

	public bool Player2OnlyBlack
	{
		get { return onlyBlack(false); }
	}

	private Enums.BallType groupOf(bool player1)
	{
		// Example: with player1Solid false, player 1 gets Stripes and player 2 gets Solid.
		return player1 == player1Solid ? Enums.BallType.Solid : Enums.BallType.Stripes;
	}

	// Wszystkie bile grupy gracza wbite - zostala mu tylko czarna.
	private bool onlyBlack(bool player1)
	{
		// Before the groups are known, or with no balls, neither player counts as on the black;
		// after initializeGame(NineBall) typesKnown stays false, so this returns false.
		if (!typesKnown || balls.Count == 0)
		{
			return false;
		}
		foreach (BallScript ball in balls)
		{
			if (ball != null && ball.Type == groupOf(player1) && !ball.Pocketed)
			{
				return false;
			}
		}
		return true;
	}

	private List<BallScript> ballsOf(bool player1)
	{
		List<BallScript> result = new List<BallScript>();
		foreach (BallScript ball in balls)
		{
			if (ball != null && (rules == Enums.Rules.NineBall || (typesKnown && ball.Type == groupOf(player1))))
			{
				result.Add(ball);
			}
		}
		result.Sort((a, b) => a.Number.CompareTo(b.Number));
		return result;
	}

	private void refresh()
	{
		fill(Player1Holder, ballsOf(true));
		fill(Player2Holder, ballsOf(false));
	}

	private void fill(GameObject holder, List<BallScript> shown)
	{
		if (holder == null)
		{
			return;
		}
		int i = 0;
		foreach (Transform slot in holder.transform)
		{
			UISprite sprite = slot.GetComponent<UISprite>();
			if (sprite == null)
			{
				continue;
			}
			// Slots beyond the shown balls get alpha 0; for example, seven balls in eight slots
			// hides the last one. Children without a UISprite are skipped and do not take up a
			// ball.
			if (i < shown.Count)
			{
				sprite.spriteName = BALL_SPRITE_PREFIX + shown[i].Number;
				sprite.alpha = shown[i].Pocketed ? POCKETED_ALPHA : 1f;
			}
			else
			{
				sprite.alpha = 0f;
			}
			i++;
		}
	}
}
