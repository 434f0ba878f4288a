/*
 * Checks the edge rules behind the jobs: the unlock pref rising only from the highest level, best
 * results kept, the ten-level carousel wrapping, game over and rewards coming once, and the Steer
 * pref choosing the input.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on, where a fault could hide.</summary>
public class RuleTests : Play {

	[Fact]
	public void OnlyTheHighestUnlockedLevelUnlocksTheNext ()
	{
		// With Level 5, finishing index 2 leaves 5 and index 5 makes 6; at the last index 9 it
		// stays 9 and the last-level panel replaces the complete panel.
		PlayerPrefs.SetInt ("Level", 5);
		Drive (2);
		Do ("call GeneralController LevelComplete");
		Assert.Equal (5, PlayerPrefs.GetInt ("Level"));
		Drive (5);
		Do ("call GeneralController LevelComplete");
		Assert.Equal (6, PlayerPrefs.GetInt ("Level"));
		PlayerPrefs.SetInt ("Level", 9);
		Drive (9);
		Do ("call GeneralController LevelComplete");
		Assert.Equal (9, PlayerPrefs.GetInt ("Level"));
		Assert.True (Active ("LastLevelPanel") && !Active ("CompletePanel") && game.controller.general.random_icons.enabled);
		Assert.NotNull (Get<Image> ("LastLevelIcon1").sprite);
	}

	[Fact]
	public void BestTimeAndStarsKeepTheBest ()
	{
		PlayerPrefs.SetInt ("Star1", 2);
		Drive (1);
		// 200.5 is stored floored as 200 with Star1 kept at 2; 50 s earns 3 stars and a later 70 s
		// leaves 50.
		game.model.ui.timer.timeStart = 200.5f;
		Do ("wait 0.02", "call GeneralController LevelComplete");
		Assert.Equal (200, PlayerPrefs.GetInt ("Time1"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Star1"));
		Drive (1);
		game.model.ui.timer.timeStart = 50;
		Do ("wait 0.02", "call GeneralController LevelComplete");
		Assert.Equal (50, PlayerPrefs.GetInt ("Time1"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Star1"));
		Drive (1);
		game.model.ui.timer.timeStart = 70;
		Do ("wait 0.02", "call GeneralController LevelComplete");
		Assert.Equal (50, PlayerPrefs.GetInt ("Time1"));
	}

	[Fact]
	public void CarouselWrapsAtBothEndsWithItsLockOverlay ()
	{
		// With Level 9 the carousel opens on index 9, Next wraps to "Level 1", and two steps back
		// give Level 10 then Level 9.
		PlayerPrefs.SetInt ("Level", 9);
		Load ("level_selection");
		Assert.False (Active ("Lock3"));
		Do ("call LevelSelection Next", "wait 1");
		Assert.Equal ("Level 1", Get<Text> ("CurrentLevel").text);
		Assert.Equal ("Level1", Get<Image> ("3").sprite.name);
		Assert.Equal ("LevelSmall10", Get<Image> ("2").sprite.name);
		Do ("call LevelSelection Previous", "wait 1", "call LevelSelection Previous");
		Assert.Equal ("Level 9", Get<Text> ("CurrentLevel").text);
		Assert.Equal ("LevelSmall1", Get<Image> ("5").sprite.name);
		PlayerPrefs.SetInt ("Level", 3);
		Do ("wait 1", "call LevelSelection Previous");
		Assert.True (Active ("Lock3"));
		Assert.False (Active ("UnlockLevelBtn"));
	}

	[Fact]
	public void GameOverComesOnceAndNotAfterCompletion ()
	{
		// Hits after a revive or after completion do not fail the level.
		Drive (1);
		Do ("hit Car1 PoliceCar", "hit Car1 PoliceCar", "hit Car1 PoliceCar", "call RewardedVideoScript RewardedVideoCompleted");
		Do ("hit Car1 PoliceCar", "hit Car1 PoliceCar", "hit Car1 PoliceCar");
		Assert.True (Active ("DrivingPanel") && !Active ("FailPanel"));
		Drive (1);
		Do ("call GeneralController LevelComplete", "hit Car1 PoliceCar", "hit Car1 PoliceCar", "hit Car1 PoliceCar");
		Assert.True (Active ("CompletePanel") && !Active ("FailPanel"));
	}

	[Fact]
	public void RewardComesOncePerVideoAndNeedsThePlugIn ()
	{
		Load ("level_selection");
		Do ("call LevelSelection Next", "wait 1.02");
		RewardedVideo video = Get<RewardedVideo> ("UnlockLevelBtn");
		// Two GiveReward calls in one engine step unlock only one level; without the initialized
		// plug-in the video gives nothing.
		Engine.Run (() => {
			video.GiveReward ();
			video.GiveReward ();
		});
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
		PluginsInitialization.isPluginInitialized = false;
		Do ("wait 0.02", "call LevelSelection Next", "wait 1.02", "call RewardedVideo showRewardedVideo", "wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void SteeringFollowsTheSteerPref ()
	{
		PlayerPrefs.SetInt ("Steer", 1);
		Drive (1);
		Assert.True (Active ("SteerButtons") && !Active ("SteeringWheel") && !Active ("TiltSteer"));
		// With Steer 1 the buttons' -1 wins over wheel and tilt; the wheel then reads 200 / 200 =
		// 1.
		Do ("set wheel 200", "set tilt 1", "call PlayerController steerInput -1", "wait 0.1");
		Assert.Equal (-1, game.model.general.vc.steerInput);
		Do ("call GeneralController btnEvents Steering", "wait 0.02");
		Assert.Equal (1, game.model.general.vc.steerInput);
		Assert.True (Active ("BrakeBtn") && !Active ("TiltBrakeBtn"));
	}
}
