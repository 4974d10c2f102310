/*
 * Tests the per-scene camera effect scripts on a bare main camera: fixed bloom set on enable,
 * drifting bloom that can be stopped, the picture material on a screen, one light following
 * another, a shader on listed sprites, the hint marker's fade and the vortex swing. Each check
 * reads BloomAndLensFlares, VortexEffect, materials or sprite colours after Host.Run steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectsTests : EngineTest
{
	BloomAndLensFlares Bloom() { return Camera.main.GetComponent<BloomAndLensFlares>(); }

	[Fact]
	public void FixedGlowPutsEachScenesValuesOnTheCameraWhenEnabled()
	{
		// Each pair is a function that adds one scene's effects script and the bloom threshold
		// that scene is expected to set.
		var scenes = new List<KeyValuePair<Func<GameObject, Component>, float>> {
			new KeyValuePair<Func<GameObject, Component>, float>(g => g.AddComponent<AMOCT01_Effects>(), 0.7f),
			new KeyValuePair<Func<GameObject, Component>, float>(g => g.AddComponent<AMOCT01H_Effects>(), 2f),
			new KeyValuePair<Func<GameObject, Component>, float>(g => g.AddComponent<AMOCT02_Effects>(), 0.36f),
			new KeyValuePair<Func<GameObject, Component>, float>(g => g.AddComponent<AMOCT06_Effects>(), 0.65f),
			new KeyValuePair<Func<GameObject, Component>, float>(g => g.AddComponent<AMOCT07_Effects>(), 0.7f),
		};
		Host.Build(() => Scenes.MainCamera());
		foreach (var scene in scenes)
		{
			GameObject effects = Scenes.Obj("_Effects");
			// The object is off while the script is added and the threshold is set to -1, so the
			// value read after switching it on can only come from the script running on enable.
			effects.active = false;
			scene.Key(effects);
			Bloom().bloomThreshhold = -1f;
			effects.active = true;
			Assert.Equal(scene.Value, Bloom().bloomThreshhold);
		}
		// The lens flare values are checked only once, after the last scene, AMOCT07.
		Assert.Equal(LensflareStyle34.Combined, Bloom().lensflareMode);
		Assert.Equal(2f, Bloom().lensflareIntensity);
		Assert.Equal(0.1f, Bloom().lensflareThreshhold);
	}

	[Fact]
	public void DriftingGlowClimbsToAGoalThenFallsTowardTheNextAtItsSpeed()
	{
		Host.Build(() => { Scenes.MainCamera(); Scenes.Obj("AMMIS02_Effects").AddComponent<AMMIS02_Effects>(); });
		Assert.Equal(0.5f, Bloom().bloomThreshhold);
		Host.Run(0.5f);
		Assert.InRange(Bloom().bloomThreshhold, 0.54f, 0.56f);
		// Over 200 steps the loop keeps the highest value seen before the first drop and the
		// lowest value after it. The glow must peak between 0.6 and 0.652 and then fall to between
		// 0.548 and 0.6.
		float peak = 0f, lowAfterPeak = 1f;
		bool falling = false;
		for (int i = 0; i < 200; i++)
		{
			float before = Bloom().bloomThreshhold;
			Host.Run(Host.step);
			float now = Bloom().bloomThreshhold;
			// Once any step drops, every later value counts toward the low, even if the glow
			// climbs again.
			if (now < before) falling = true;
			if (!falling) peak = Math.Max(peak, now);
			else lowAfterPeak = Math.Min(lowAfterPeak, now);
		}
		Assert.True(falling);
		Assert.InRange(peak, 0.6f, 0.652f);
		Assert.InRange(lowAfterPeak, 0.548f, 0.6f);
	}

	[Fact]
	public void StopFreezesTheDriftingGlow()
	{
		AMOCT10_Effects effects = null;
		Host.Build(() => { Scenes.MainCamera(); effects = Scenes.Obj("AMOCT10_Effects").AddComponent<AMOCT10_Effects>(); });
		Host.Run(0.1f);
		Assert.NotEqual(0.8f, Bloom().bloomThreshhold);
		// Setting stop after some drift holds the threshold at the value it had reached, and it is
		// still unchanged a second later.
		effects.stop = true;
		float frozen = Bloom().bloomThreshhold;
		Host.Run(1f);
		Assert.Equal(frozen, Bloom().bloomThreshhold);
	}

	[Fact]
	public void ScreenPictureTakesThePictureMaterialAndTheSpritesOffsets()
	{
		Material picture = new Material();
		GameObject screen = null;
		Host.Build(() =>
		{
			Scenes.MainCamera();
			screen = Scenes.Sprite("screen");
			// Only two UV corners are given; the expected _OffsetX of 0.25 and _OffsetY of 0.5
			// match the first corner.
			screen.GetComponent<tk2dSprite>().uvs = new[] { new Vector2(0.25f, 0.5f), new Vector2(0.5f, 0.5f) };
			AMOCT03_Effects oct03 = Scenes.Obj("AMOCT03_Effects").AddComponent<AMOCT03_Effects>();
			oct03._screen = screen.transform;
			oct03.picMaterial = picture;
		});
		Host.Run(Host.step);
		Assert.Same(picture, screen.renderer.material);
		Assert.Equal(0.25f, picture.GetFloat("_OffsetX"));
		Assert.Equal(0.5f, picture.GetFloat("_OffsetY"));
		Assert.Equal(0f, picture.GetFloat("_OffsetScale"));
		Assert.Equal(1f, picture.GetFloat("_Scale"));

		Material second = new Material();
		// The second script is added while its object is off and acts once the object is switched
		// on, replacing the first material on the same screen.
		GameObject tan02 = Scenes.Obj("AMTAN02_Effects");
		tan02.active = false;
		AMTAN02_Effects effects = tan02.AddComponent<AMTAN02_Effects>();
		effects._screen = screen.transform;
		effects.picMaterial = second;
		tan02.active = true;
		Assert.Same(second, screen.renderer.material);
		Assert.Equal(0.25f, second.GetFloat("_OffsetX"));
		Assert.Equal(1f, second.GetFloat("_Scale"));
	}

	[Fact]
	public void SecondLightFollowsTheFirstWithAWeakerAlpha()
	{
		tk2dSprite light1 = null, light2 = null;
		Host.Build(() =>
		{
			Scenes.MainCamera();
			light1 = Scenes.Sprite("light01").GetComponent<tk2dSprite>();
			light2 = Scenes.Sprite("light02").GetComponent<tk2dSprite>();
			AMOCT05_Effects effects = Scenes.Obj("AMOCT05_Effects").AddComponent<AMOCT05_Effects>();
			effects._light01 = light1;
			effects._light02 = light2;
		});
		// light01's colour is set after the build. One step later light02 has the same green and a
		// quarter of the alpha: 0.8 becomes 0.2.
		light1.color = new Color(1f, 0.5f, 0.25f, 0.8f);
		Host.Run(Host.step);
		Assert.Equal(0.5f, light2.color.g);
		Assert.Equal(0.2f, light2.color.a, 4);
	}

	[Fact]
	public void ListedSpritesTakeTheShaderAndLensFlaresStayOnWhenDisabled()
	{
		Shader shader = Shader.Find("Sprite/Glow");
		GameObject a = null, b = null, effects = null;
		Host.Build(() =>
		{
			Scenes.MainCamera();
			a = Scenes.Sprite("a");
			b = Scenes.Sprite("b");
			effects = Scenes.Obj("AMOCT08_Effects");
			AMOCT08_Effects oct08 = effects.AddComponent<AMOCT08_Effects>();
			oct08.SpritesForShaders = new List<GameObject> { a, b };
			oct08.spriteShader = shader;
		});
		// Both sprites already have the shader right after the build, before any step has run.
		Assert.Same(shader, a.renderer.material.shader);
		Assert.Same(shader, b.renderer.material.shader);
		Host.Run(Host.step);
		// Lens flares are switched off by hand, and disabling the effects object turns them back
		// on.
		Bloom().lensflares = false;
		effects.active = false;
		Assert.True(Bloom().lensflares);
	}

	[Fact]
	public void HintMarkerFadesOutFromThreeAndAHalfSecondsAndGoesAtFive()
	{
		GameObject hint = null;
		Host.Build(() =>
		{
			hint = Scenes.Sprite("hint");
			FadeObject fade = hint.AddComponent<FadeObject>();
			hint.AddComponent<HintEffect>()._fade = fade;
		});
		// The alpha is still full at 3.5 seconds and partly faded at 4.1. At 4.9 the HintEffect is
		// still there, and by 5.1 the whole hint object is gone.
		Host.Run(3.5f);
		Assert.Equal(1f, hint.GetComponent<tk2dSprite>().color.a);
		Host.Run(0.6f);
		Assert.InRange(hint.GetComponent<tk2dSprite>().color.a, 0.3f, 0.6f);
		Host.Run(0.8f);
		Assert.NotNull((object)hint.GetComponent<HintEffect>());
		Host.Run(0.2f);
		Assert.True(hint == null);
	}

	[Fact]
	public void VortexSwingsBetweenItsGoalsWhileTheShotIsOn()
	{
		GameObject shot = null;
		Host.Build(() => { Scenes.MainCamera(); shot = Scenes.Obj("SHNO01_SCENE01_01_C"); shot.AddComponent<SHNO01_SCENE01_01_C>(); });
		VortexEffect vortex = Camera.main.GetComponent<VortexEffect>();
		Host.Run(Host.step);
		Assert.True(vortex.enabled);
		// The loop keeps the latest angle as low while the angle is falling, then the highest
		// angle after the first rise as high. The two ends must fall between 15 and 16.5 degrees
		// on either side of zero.
		float low = 0f, high = 0f, last = 0f;
		bool turned = false;
		for (int i = 0; i < 100; i++)
		{
			Host.Run(Host.step);
			if (vortex.angle > last) turned = true;
			if (!turned) low = vortex.angle;
			else high = Math.Max(high, vortex.angle);
			last = vortex.angle;
		}
		Assert.InRange(low, -16.5f, -15f);
		Assert.InRange(high, 15f, 16.5f);
		// Switching the shot's object off turns the vortex off at once.
		shot.active = false;
		Assert.False(vortex.enabled);
	}
}
