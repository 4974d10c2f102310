/*
 * Tests the intro cutscene SHNO01_SCENE01 and the cutscene steps it is built from. The first test
 * follows the intro on a timeline of Host.Run calls, each checking the camera, clones, subtitles
 * and effects expected by then, until ACT01 loads. Other tests check the right-click skip, the
 * return to MENU when the intro plays as a video extra, CutSceneReader's ordering, and a few step
 * types run on their own.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class IntroTests : EngineTest
{
	public IntroTests()
	{
		HOEngine.isVideoExtra = false;
		Scenes.Register();
		Host.Build(Scenes.Kept);
	}

	static string Subtitle() { return GameObject.Find("Subtitles").GetComponent<TextMesh>().text; }
	static bool Active(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void IntroPlaysItsStepsThenTheActLoads()
	{
		Host.LoadLevel("SHNO01_SCENE01");
		Camera camera = Camera.main;
		// The runs add up from the load, so the checks fall at 0.2, 7.2, 10.2, 14.2, 30.2, 55.2,
		// 71.2, 74.2, 80.2, 171.2 and 173.2 seconds; changing one run shifts every later check.
		Host.Run(0.2f);
		Assert.False(GameObject.Find("Cursor").renderer.enabled);
		Assert.Equal(0.9f, camera.orthographicSize, 2);
		Assert.True(Active("SHNO01_TICONBLU(Clone)"));
		Assert.True(GameObject.Find("ScreenFader").GetComponent<tk2dSprite>().color.a < 1f);
		Host.Run(7f);
		Assert.False(Active("SHNO01_TICONBLU(Clone)"));
		Assert.Equal(1.22f, camera.transform.position.y, 2);
		Assert.Equal(0.4f, camera.orthographicSize, 2);
		Host.Run(3f);
		Assert.Equal("Intro line 1.", Subtitle());
		Assert.True(Active("SHNO01_SCENE01_01_A(Clone)"));
		Host.Run(4f);
		Assert.Equal("Intro line 2.", Subtitle());
		Host.Run(16f);
		Assert.Equal(4f, camera.transform.position.x, 2);
		Assert.True(Active("SHNO01_SCENE01_01_B(Clone)"));
		Assert.False(camera.orthographic);
		Host.Run(25f);
		Assert.True(camera.GetComponent<VortexEffect>().enabled);
		Host.Run(16f);
		Assert.False(camera.GetComponent<VortexEffect>().enabled);
		Host.Run(3f);
		GameObject snakeEye = GameObject.Find("snake_eye");
		Assert.Equal(0f, snakeEye.GetComponent<tk2dSprite>().color.a);
		Assert.False(snakeEye.renderer.enabled);
		Host.Run(6f);
		Assert.Equal(1f, snakeEye.GetComponent<tk2dSprite>().color.a);
		Assert.True(snakeEye.renderer.enabled);
		// At 171.2 seconds the intro's level is still loaded. By 173.2 ACT01 has loaded with its
		// act set, and the log holds a StopCutscene entry.
		Host.Run(91f);
		Assert.Equal("SHNO01_SCENE01", Application.loadedLevelName);
		Host.Run(2f);
		Assert.Equal("ACT01", Application.loadedLevelName);
		Assert.NotNull(LogicManager.currentAct);
		Assert.Contains(Host.log, l => l.Contains("StopCutscene"));
	}

	[Fact]
	public void RightClickSkipsIntoTheAct()
	{
		Host.LoadLevel("SHNO01_SCENE01");
		Host.Run(1f);
		// Releasing button 1 a second in loads ACT01 with no further step.
		Host.Release(1);
		Assert.Equal("ACT01", Application.loadedLevelName);
	}

	[Fact]
	public void VideoExtraGoesBackToTheMenuAtItsEnd()
	{
		HOEngine.isVideoExtra = true;
		Host.LoadLevel("SHNO01_SCENE01");
		// 172 seconds is past the 171.2 at which the full intro was still on its own level, so
		// with isVideoExtra set the end goes to MENU instead.
		Host.Run(172f);
		Assert.Equal("MENU", Application.loadedLevelName);
	}

	[Fact]
	public void ReaderRunsDueStepsEarliestFirstTiesInListOrderAndEndsThem()
	{
		Host.Build(() => Scenes.Obj("Subtitles").AddComponent<TextMesh>());
		// The second argument orders the steps: B and C at 0.02 run before A at 0.04, and B runs
		// before C because it is listed first.
		CutSceneReader reader = new CutSceneReader(new List<CutSceneState> {
			new CutSceneState_dialogue(string.Empty, 0.04f, 1f, "A"),
			new CutSceneState_dialogue(string.Empty, 0.02f, 0.5f, "B"),
			new CutSceneState_dialogue(string.Empty, 0.02f, 0.5f, "C") });
		Assert.True(reader.Play());
		Host.Run(0.06f);
		Assert.True(reader.Play());
		// Each log line is compared from its eleventh character on.
		Assert.Equal(new[] { "Subtitle: B", "Subtitle: C", "Subtitle: A" }, Host.log.ConvertAll(l => l.Substring(10)));
		Assert.Equal("A", Subtitle());
		Host.Run(1f);
		// A second later every step has ended: Play returns false and the subtitle is cleared.
		Assert.False(reader.Play());
		Assert.Equal("", Subtitle());
	}

	[Fact]
	public void GivenStepsDestroyStopAndFlash()
	{
		CS01 cutscene = null;
		Host.AddLevel("CS01", () => { Scenes.MainCamera(); Scenes.Obj("rock"); Scenes.Obj("rock2"); cutscene = Scenes.Obj("CS01").AddComponent<CS01>(); });
		Host.LoadLevel("CS01");
		// A destroy step executed on its own removes its object at once.
		new CutSceneState_destroy("rock", 0, 0).Execute();
		Assert.False(Active("rock"));

		// The Stop step at 0.5 ends the reader before the destroy at 1 second comes due, so rock2
		// survives and Play stays false.
		cutscene.reader = new CutSceneReader(new List<CutSceneState> {
			new CutSceneState_destroy("rock2", 1f, 0), new CutSceneState_Stop(string.Empty, 0.5f, 0) });
		Assert.True(cutscene.reader.Play());
		Host.Run(0.5f);
		Assert.False(cutscene.reader.Play());
		Host.Run(1f);
		Assert.False(cutscene.reader.Play());
		Assert.True(Active("rock2"));

		BloomAndLensFlares bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		// The special-effect step raises the bloom intensity to between 4.5 and 5 by 0.5 seconds
		// and brings it back to 1 by 1.1 seconds.
		new CutSceneState_specialEffect(string.Empty, 0, 1f).Execute();
		Host.Run(0.5f);
		Assert.InRange(bloom.bloomIntensity, 4.5f, 5f);
		Host.Run(0.6f);
		Assert.Equal(1f, bloom.bloomIntensity, 3);
	}
}
