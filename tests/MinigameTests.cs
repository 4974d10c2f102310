/*
 * Runs the AMOCT09_MG01 minigame prefab under the simulated Host and checks its countdown, win,
 * loss and retry behaviour. The constructor instantiates a fresh copy for each test and counts
 * OnWin and OnEnd events. Press hovers a named button, releases, then advances time; On reads
 * whether a named child is active.
 */
using Hayate;
using UnityEngine;
using Xunit;

public class MinigameTests : EngineTest
{
	GameObject root;
	AMOCT09_MG01 game;
	int wins, ends;

	public MinigameTests()
	{
		Scenes.Register();
		root = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Minigames/AMOCT09_MG01"));
		game = root.GetComponent<AMOCT09_MG01>();
		// Counting events lets the tests check that a win fires once and that the end arrives only
		// later.
		game.OnWin += g => wins++;
		game.OnEnd += g => ends++;
	}

	static void Press(string button)
	{
		Host.Over(button);
		Host.Release(0);
		Host.Run(0.1f);
	}

	bool On(string button) { return root.transform.Find(button).gameObject.active; }

	[Fact]
	public void CountdownRunsOutAndTheButtonsComeOn()
	{
		Host.Run(0.1f);
		Assert.Equal(1, game.state);
		Assert.True(On("Receive"));
		Assert.False(On("Action1"));
		Host.Run(3f);
		Assert.Equal(2, game.state);
		Assert.False(On("Receive"));
		Assert.True(On("Action1") && On("Action2") && On("Action3"));
	}

	[Fact]
	public void ReceiveSkipsTheCountdown()
	{
		Host.Run(0.5f);
		Press("Receive");
		Assert.Equal(2, game.state);
		Assert.True(On("Action1"));
		Host.Run(3f);
		Assert.Equal(2, game.state);
	}

	[Fact]
	public void TurningEveryRingUprightWinsOnce()
	{
		// 3.2 seconds gets past the countdown, which the first test shows finishes within 3.1
		// seconds.
		Host.Run(3.2f);
		Press("Action1");
		Press("Action3");
		Host.Run(1f);
		Assert.False(game.WasWon());
		Press("Action1");
		Host.Run(1f);
		Assert.True(game.WasWon());
		Assert.Equal(1, wins);
		Assert.True(game.win_sparks.playing);
		Assert.False(game.loop_100pc.mute);
		Assert.True(game.loop_normal.mute);
		// After the win, progress must stay frozen; the end then fires between two and four
		// seconds later.
		float frozen = game.clock.progress;
		Host.Run(2f);
		Assert.Equal(frozen, game.clock.progress);
		Assert.Equal(0, ends);
		Host.Run(2f);
		Assert.Equal(1, ends);
		Assert.Equal(1, wins);
	}

	[Fact]
	public void TimeRunningOutLosesAndRetryStartsAFreshRound()
	{
		Host.Run(3.2f);
		Press("Action1");
		Host.Run(60f);
		Assert.True(game.lost);
		Assert.True(root.transform.Find("text_retry").renderer.enabled);
		Assert.False(On("Action1") || On("Receive"));
		float ring = game.circles[0].rotation;
		// Once lost, pressing Action1 must leave ring 0 unrotated.
		Press("Action1");
		Assert.Equal(ring, game.circles[0].rotation);
		Press("text_retry");
		Assert.Equal(1, game.state);
		Assert.False(game.lost);
		Assert.False(root.transform.Find("text_retry").renderer.enabled);
		// Retry puts ring 0 back at 180 degrees.
		Assert.Equal(180f, game.circles[0].rotation);
		Host.Run(3f);
		Assert.Equal(2, game.state);
	}
}
