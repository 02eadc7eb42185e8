using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tutorial, played as a user types it into example/: each step is passed with the input it asks for.
public class TutorialTests
{
	static Host Play(Host host, params string[] lines)
	{
		// Host returns an empty string for a command it accepted, so any text fails the step at
		// once.
		foreach (string line in lines) Assert.Equal("", host.Execute(line));
		return host;
	}

	static List<string> Labels() { return Host.VisibleLabels(); }

	// Step 1 asks to look around: a swipe (either way) longer than the screen width / 25 opens step 2 after its 5
	// seconds, a shorter one leaves the tutorial at step 1 (its popup gone after its 4 seconds).
	[Theory]
	[InlineData(300, "Step : 2 / 9", "popup: Pinch to zoom in, then zoom out")]
	[InlineData(-300, "Step : 2 / 9", "popup: Pinch to zoom in, then zoom out")]
	[InlineData(30, "Step : 1 / 9", null)]
	public void Step1_ASwipeLongEnoughOpensTheZoomStep(float dx, string step, string popup)
	{
		Host host = Play(TestGame.Boot(), "click Tutorial", "wait 1");
		Assert.Contains("TutorialStep: Step : 1 / 9", Labels());
		Assert.Equal("popup: Swipe your finger to look around", Host.PopUpText());

		// The 5-second wait covers step 1's own timer before step 2 opens.
		Play(host, "swipe " + dx + " 0", "wait 5");
		Assert.Contains("TutorialStep: " + step, Labels());
		Assert.Equal(popup, Host.PopUpText());
	}

	// The whole tutorial from the menu to its completion popup, on typed input alone;
	// the popup's Play starts a 3D Ball (10-ball) game against the CPU, its Main menu goes back to the menu.
	[Theory]
	[InlineData("PopUpOk")]
	[InlineData("PopUpCancel")]
	public void Tutorial_WalkedToTheEnd_ItsPopupPlaysOrGoesToTheMenu(string button)
	{
		// Passes steps 1 to 4 in order, with each wait letting a step's timer end before the next
		// input.
		Host host = Play(TestGame.Boot(), "click Tutorial", "swipe 300 0", "wait 5", "zoom 1", "zoom -1", "wait 3",
			"click ArrowLeft", "wait 2", "click SwitchCamera", "click SwitchCamera", "click SwitchCamera", "click SwitchCamera");
		Assert.Contains("TutorialStep: Step : 5 / 9", Labels());
		Play(host, "click Shoot");    // the power bar still at its 300
		Assert.Equal("popup: Too weak!", Host.PopUpText());

		// Half power is strong enough for step 5. The 12 seconds let the balls stop.
		Play(host, "slide PowerSlider 0.5", "click Shoot", "wait 12");
		Assert.Contains("TutorialStep: Step : 6 / 9", Labels());
		Assert.DoesNotContain("ArrowLeft", Host.Show());    // the arrows come with the freeze camera
		Play(host, "click FreezeCamera", "swipe 300 0", "click ArrowLeft", "wait 3");
		Assert.Contains("TutorialStep: Step : 7 / 9", Labels());

		Play(host, "click Shoot", "wait 12");
		Assert.Contains("TutorialStep: Step : 8 / 9", Labels());
		Assert.Contains("sliders: SliderX=0.50, SliderY=0.50, SliderZ=0.12", Host.Show());
		Assert.DoesNotContain("Shoot", Host.Show());

		// These positions put the white where the swipe below sends ball 3 into the side pocket.
		Play(host, "slide SliderX 0.42", "slide SliderY 0.46", "slide SliderZ 0.74", "click SetBall", "wait 2");
		Assert.Contains("TutorialStep: Step : 9 / 9", Labels());
		BallScript ball3 = TestGame.Find<GameController>("GameController").getBallWithNumber(3);
		Assert.False(ball3.Pocketed);    // on the table, the only one
		Play(host, "swipe -779 216");    // aimed past it into the side pocket (-7.5, 7.5, 0)
		Assert.Equal("popup: Now try to pocket the ball", Host.PopUpText());    // shown while the shot runs
		Play(host, "click Shoot", "wait 12");
		Assert.True(ball3.Pocketed);
		Assert.Equal("popup: Tutorial completed | Congratulations! You have completed the tutorial. Do you want to play now? "
			+ "[PopUpCancel: Main menu] [PopUpOk: Play]", Host.PopUpText());

		// Gives the next scene time to load before it is checked.
		Play(host, "click " + button, "wait 2");
		if (button == "PopUpOk")
		{
			Assert.Equal("poolTable", Application.loadedLevelName);
			Assert.Equal(Enums.Rules.TenBall, GameState.Instance.GameRules);
			Assert.Equal(19, TestGame.Find<GameController>("GameController").balls.Count);
			Assert.Contains("Player2Name: [CPU]Rookie", Labels());
		}
		else
		{
			Assert.Equal("scene2", Application.loadedLevelName);
			Assert.Contains("Tutorial: Tutorial", Labels());
		}
	}
}
