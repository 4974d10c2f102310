// The engine's part of the scenes: the levels in build order and the prefabs that carry scripts,
// each built as its scene or asset holds it (only the objects and inspector fields the code looks
// up). The tests build their scenes through these same builders.
using Hayate;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Host.AddLevel("MENU", () => { });
		Host.AddPrefab("Prefabs/Minigames/AMOCT09_MG01", Minigame);
	}

	// What the game keeps across levels.
	public static void Kept()
	{
	}

	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	public static GameObject Sprite(string name, GameObject parent = null)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<Renderer>();
		g.AddComponent<tk2dSprite>();
		return g;
	}

	static GameObject Part(string name, GameObject parent, bool clickable = false)
	{
		GameObject g = Obj(name, parent);
		g.layer = LayerMask.NameToLayer("MG");
		if (clickable) g.AddComponent<Collider>();
		return g;
	}

	// The ring minigame's asset: its rings, clock, sparks, sounds, parts and buttons.
	public static GameObject Minigame()
	{
		GameObject root = Part("AMOCT09_MG01", null);
		AMOCT09_MG01 game = root.AddComponent<AMOCT09_MG01>();
		game.game_type = "AMOCT09_MG01";
		game.circles = new AMOCT09_MG01Circle[3];
		for (int i = 0; i < game.circles.Length; i++)
		{
			GameObject ring = Part("ring" + i, root);
			ring.AddComponent<Renderer>();
			game.circles[i] = new AMOCT09_MG01Circle { transform = ring.transform };
		}
		game.clock = Part("clock", root).AddComponent<MinigameClock>();
		game.win_sparks = Part("win_sparks", root).AddComponent<EmitterParticlesAutokill>();
		game.loop_100pc = Part("loop_100pc", root).AddComponent<AudioSource>();
		game.loop_normal = Part("loop_normal", root).AddComponent<AudioSource>();
		game.sfx_pressurevalve = Part("sfx_pressurevalve", root).AddComponent<AudioSource>();
		game.sfx_rotate = Part("sfx_rotate", root).AddComponent<AudioSource>();
		game.sfx_win = Part("sfx_win", root).AddComponent<AudioSource>();
		GameObject backing = Part("backing", root);
		backing.AddComponent<Renderer>();
		backing.AddComponent<RendererSetActive>();
		GameObject retry = Part("text_retry", root, true);
		retry.AddComponent<Renderer>().enabled = false;
		retry.AddComponent<RendererSetActive>();
		foreach (string button in new[] { "Receive", "Action1", "Action2", "Action3" }) Part(button, root, true);
		return root;
	}

	public static Camera MainCamera()
	{
		GameObject g = Obj("Main Camera");
		g.tag = "MainCamera";
		g.AddComponent<BloomAndLensFlares>();
		g.AddComponent<VortexEffect>().enabled = false;
		g.AddComponent<BlurEffect>().enabled = false;
		return g.AddComponent<Camera>();
	}
}
