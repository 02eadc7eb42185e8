using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules a turn is judged by (GameController.checkResultOfTurn on a table started from the menu) and what the
// table does with the result (TurnController), and the end of a game.
public class TurnRulesTests
{
	// The shot's collisions as TurnController records them: "W3" the white hits ball 3 first, "P3" ball 3 potted
	// (the pocket marks it), "PW" the white potted; "x3" ball 3 already off the table.
	[Theory]
	// 8-ball (1-7 solids, 8 black, 9-15 stripes)
	[InlineData("8", Enums.BallType.None, true, "", Enums.TurnResult.NextFoul, Enums.BallType.None)]    // nothing hit
	[InlineData("8", Enums.BallType.None, false, "W3", Enums.TurnResult.Next, Enums.BallType.None)]    // miss
	[InlineData("8", Enums.BallType.None, false, "W3 P3", Enums.TurnResult.Same, Enums.BallType.Solid)]    // pot takes the group
	[InlineData("8", Enums.BallType.None, true, "W3 P3", Enums.TurnResult.Same, Enums.BallType.None)]    // break: table stays open
	[InlineData("8", Enums.BallType.None, true, "W3 P8", Enums.TurnResult.Next, Enums.BallType.None)]    // black on the break: no loss
	[InlineData("8", Enums.BallType.None, false, "W8", Enums.TurnResult.NextFoul, Enums.BallType.None)]    // black first, open table
	[InlineData("8", Enums.BallType.Solid, false, "W11", Enums.TurnResult.NextFoul, Enums.BallType.Solid)]    // wrong group first
	[InlineData("8", Enums.BallType.Solid, false, "W3 P11", Enums.TurnResult.NextFoul, Enums.BallType.Solid)]    // opponent's ball potted
	[InlineData("8", Enums.BallType.Solid, false, "W3 P3 PW", Enums.TurnResult.NextFoul, Enums.BallType.Solid)]    // white potted
	[InlineData("8", Enums.BallType.Solid, false, "x1 x2 x4 x5 x6 x7 W3 P3", Enums.TurnResult.Same, Enums.BallType.Black)]    // group done: on the black
	[InlineData("8", Enums.BallType.Black, false, "W8 P8", Enums.TurnResult.Win, Enums.BallType.Black)]
	[InlineData("8", Enums.BallType.Black, false, "W8 P8 PW", Enums.TurnResult.Loose, Enums.BallType.Black)]    // black then white
	[InlineData("8", Enums.BallType.Solid, false, "W3 P8", Enums.TurnResult.Loose, Enums.BallType.Solid)]    // black too early
	// 9-ball: the lowest ball first
	[InlineData("9", Enums.BallType.Number, false, "", Enums.TurnResult.NextFoul, Enums.BallType.Number)]
	[InlineData("9", Enums.BallType.Number, false, "W1", Enums.TurnResult.Next, Enums.BallType.Number)]
	[InlineData("9", Enums.BallType.Number, false, "W3", Enums.TurnResult.NextFoul, Enums.BallType.Number)]
	[InlineData("9", Enums.BallType.Number, false, "W1 P5", Enums.TurnResult.Same, Enums.BallType.Number)]
	[InlineData("9", Enums.BallType.Number, false, "W1 P9", Enums.TurnResult.Win, Enums.BallType.Number)]
	[InlineData("9", Enums.BallType.Number, false, "W3 P9", Enums.TurnResult.NextFoul, Enums.BallType.Number)]    // 9 on a foul
	[InlineData("9", Enums.BallType.Number, false, "W1 P1 PW", Enums.TurnResult.NextFoul, Enums.BallType.Number)]
	public void JudgesTheTurn(string rules, Enums.BallType shooter, bool firstMove, string shot, Enums.TurnResult expected, Enums.BallType shooterAfter)
	{
		GameController game = Table(rules);
		BasePlayer player = game.getPlayerAtIndex(0), opponent = game.getPlayerAtIndex(1);
		player.PlayerData.BallType = shooter;
		// In 9-ball both players share Number; in 8-ball the opponent always starts with no group,
		// whatever the shooter holds.
		opponent.PlayerData.BallType = shooter == Enums.BallType.Number ? shooter : Enums.BallType.None;
		GameState.Instance.IsFirstMove = firstMove;
		// Ball 1 is the one to hit first in 9-ball, so "W1" is legal and "W3" a foul.
		GameState.Instance.LowestBall = 1;
		// The table may be reused from an earlier case, so pocketed flags from that case are
		// cleared.
		foreach (BallScript ball in game.balls) ball.Pocketed = false;

		GameObject white = GameObject.Find("WhiteBall"), pocket = game.Pockets[0].gameObject;
		List<CollisionRecord> collisions = new List<CollisionRecord>();
		foreach (string c in shot.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			// "PW" names the white; every other code carries a ball number after its first letter,
			// e.g. "P11" is ball 11.
			GameObject ball = c == "PW" ? white : game.getBallWithNumber(int.Parse(c.Substring(1))).gameObject;
			// Both P and x take the ball off the table; only W leaves it on.
			if (c[0] != 'W') ball.GetComponent<BallScript>().Pocketed = true;
			// x adds no collision. collisionTime is the index, so the order of the shot string is
			// the order of the hits.
			if (c[0] != 'x') collisions.Add(new CollisionRecord { object1 = c[0] == 'W' ? white : pocket, object2 = ball, collisionTime = collisions.Count });
		}

		Assert.Equal(expected, game.checkResultOfTurn(collisions, 0));
		Assert.Equal(shooterAfter, player.PlayerData.BallType);
		// Only checked when the white touched something; an empty shot gives no guarantee.
		if (shot.Contains("W")) Assert.False(GameState.Instance.IsFirstMove);    // the break is over
	}

	static GameController Table(string rules)
	{
		Enums.Rules wanted = rules == "8" ? Enums.Rules.EightBall : Enums.Rules.NineBall;
		GameController game = TableTests.Game;
		// The running table is kept while the rules match; other rules restart from the menu,
		// which is slower.
		if (game == null || game.rules != wanted)
			TableTests.Start(true, "click GameSettings" + rules + "Ball");
		return TableTests.Game;
	}

	// Real shots from the kitchen rail up the table (TableTests.InLine): what the player sees after the turn, who
	// plays next, whether the ball is in hand (and where it may go: SliderZ at 1), the 8 or 9 put back on its spot.
	[Theory]
	[InlineData("8", "", 0.1f, "popup: FAUL!", "Player2Bar", Enums.GameflowMode.M_SET_FIRST, -7.5f, 0)]    // white in the side pocket
	[InlineData("9", "3 9", 0.1f, "popup: FAUL!", "Player2Bar", Enums.GameflowMode.M_SET_FAUL, 14.45f, 9)]    // 3 first knocks the 9 in
	[InlineData("8", "8", 0.1f, "popup: FAUL!", "Player2Bar", Enums.GameflowMode.M_SET_FAUL, 14.45f, 8)]    // black first, potted
	public void ShowsAndPlaysOnTheResult(string rules, string balls, float power, string popup, string next, Enums.GameflowMode mode, float farthestZ, int spotted)
	{
		Host host = TableTests.Start(true, "click GameSettings" + rules + "Ball");
		// Lines the given balls up ahead of the white. An empty list leaves only the white in
		// play.
		TableTests.InLine(host, System.Array.ConvertAll(balls.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries), int.Parse));
		TableTests.Shoot(host, power);

		Assert.Equal(popup, Host.PopUpText());
		Assert.Equal(next, TableTests.ActiveBar());
		Assert.Equal(mode, GameState.Instance.getCurrentGameFlowMode());
		// One foul popup counts exactly one foul in the stats; no popup counts none.
		Assert.Equal(popup == null ? 0 : 1, PlayerPrefs.GetInt("stats_fauls"));
		// The potted 8 or 9 goes back to its spot at (0, 0, 7.5).
		if (spotted != 0) Assert.Equal(new Vector3(0, 0, 7.5f), TableTests.Game.getBallWithNumber(spotted).transform.position);
		// With no ball in hand there is nothing to place.
		if (mode == Enums.GameflowMode.M_AIMING) return;
		// SliderZ at 1 puts the white as far up as allowed. That is -7.5 when placing before the
		// break, and 14.45 with a foul's ball in hand.
		host.Execute("slide SliderZ 1");
		// Compared to three decimal places.
		Assert.Equal(farthestZ, TableTests.White.z, 3);
		host.Execute("click SetBall");
		Assert.Equal(Enums.GameflowMode.M_AIMING, GameState.Instance.getCurrentGameFlowMode());
		Assert.True(GameObject.Find("WhiteBall").collider.enabled);    // a white potted before plays on
	}

	// The end popup's Main Menu and Escape after the end both leave for the menu.
	[Theory]
	[InlineData("click PopUpCancel")]
	[InlineData("key Escape")]
	public void LeavesForTheMenuAfterTheEnd(string command)
	{
		Host host = TableTests.Start(true, "click GameSettings9Ball");
		// The white hits ball 1, which knocks the 9 in: a legal 9 wins.
		TableTests.InLine(host, 1, 9);
		TableTests.Shoot(host, 0.1f);
		Assert.Contains("WIN!", Host.PopUpText());

		host.Execute(command);
		// Gives the menu scene time to load.
		host.Execute("wait 1");
		Assert.Equal("scene2", Application.loadedLevelName);
		// Leaving must always put time back to normal speed.
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Play: PLAY", Host.VisibleLabels());
	}
}
