// The engine's part of the scenes: the levels in build order and the prefabs that carry scripts,
// each built as its scene or asset holds it (only the objects and inspector fields the code looks
// up). The tests build their scenes through these same builders.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Host.AddLevel("MENU", () => { });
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
