// The engine's part of the scenes: the levels in build order and the prefabs that carry scripts,
// each built as its scene or asset holds it (only the objects and inspector fields the code looks
// up). The tests build their scenes through these same builders.
using Hayate;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each level name is paired with the builder that makes its objects, and MENU builds nothing.
	/// Each prefab path is paired with a function returning its root. The minigame and close-up
	/// paths match the strings Interface passes to Resources.Load: "Prefabs/Minigames/" plus the
	/// active element's id, and "Prefabs/VisteRavvicinate/" plus an id.
	/// </summary>
	public static void Register()
	{
		Host.AddLevel("MENU", () => { });
		Host.AddLevel("SHNO01_SCENE01", Intro);
		Host.AddLevel("ACT01", Act01);
		Host.AddPrefab("Prefabs/Cutscenes/SHNO01_SCENE01/SHNO01_SCENE01_01_C", () => Obj("SHNO01_SCENE01_01_C").AddComponent<SHNO01_SCENE01_01_C>().gameObject);
		Shot("SHNO01_SCENE01_01_A", "Sophia_ppBlack_eye_open_right", "Sophia_ppBlack_eye_open_left", "Sophia_ppBlack_eye_right",
			"Sophia_ppBlack_eye_left", "Sophia_ppBlack_sparkle_right", "Sophia_ppBlack_sparkle_left");
		Shot("SHNO01_SCENE01_02", "snake_eye", "snake", "massone", "FadePlane");
		Shot("SHNO01_SCENE01_03", "august");
		Shot("SHNO01_SCENE01_05", "Sophia_torsoHair_eye_jewel", "Sophia_torsoHair_eye_shorthair", "Sophia_torsoHair_eye_hair");
		Host.AddPrefab("Prefabs/Minigames/AMOCT09_MG01", Minigame);
		// Clickable returns the KEY child, so its parent, the AMOCT04_BOX root, is what the prefab
		// yields. KEY sits on layer VR, where InputManager.Click reports the close-up's success.
		Host.AddPrefab("Prefabs/VisteRavvicinate/AMOCT04_BOX", () => Clickable("KEY", Obj("AMOCT04_BOX"), "Untagged", "VR").transform.parent.gameObject);
	}

	// An intro shot's prefab: the objects its fadeObj steps name, as sprites with a FadeObject.
	static void Shot(string name, params string[] faded)
	{
		Host.AddPrefab("Prefabs/Cutscenes/SHNO01_SCENE01/" + name, () =>
		{
			GameObject shot = Obj(name);
			// CutSceneState_fadeObj and coloryzeObj find these objects by name and call their
			// FadeObject. Every name a step fades must therefore appear in this list.
			foreach (string obj in faded) Sprite(obj, shot).AddComponent<FadeObject>();
			return shot;
		});
	}

	static GameObject Keep(string name)
	{
		GameObject g = Obj(name);
		// These objects survive level loads, so Kept runs once, before the first level.
		Object.DontDestroyOnLoad(g);
		return g;
	}

	// What the game keeps across levels: its managers, the cursor and its arrows, the sound sources.
	public static void Kept()
	{
		Keep("InputManager").AddComponent<InputManager>();
		XMLReader xml = Keep("XMLReader").AddComponent<XMLReader>();
		GameObject dialogue = Keep("DialogueManager");
		DialogueManager dialogueManager = dialogue.AddComponent<DialogueManager>();
		// DialogueManager writes each line to this child's TextMesh and clears it after the last
		// one.
		dialogueManager.label = Obj("DialogueLabel", dialogue).AddComponent<TextMesh>();
		LogicManager logic = Keep("LogicManager").AddComponent<LogicManager>();
		logic.xmlReader = xml;
		logic._interface = Keep("_GUI").AddComponent<Interface>();
		logic._dialogueManager = dialogueManager;
		GameObject cursor = Keep("Cursor");
		cursor.AddComponent<Renderer>();
		cursor.AddComponent<tk2dSprite>();
		Cursor arrows = cursor.AddComponent<Cursor>();
		arrows.step1 = Arrow("step1", cursor);
		arrows.step2 = Arrow("step2", cursor);
		arrows.step3 = Arrow("step3", cursor);
		// Ariel.Play finds its source with GameObject.Find and plays on that object's AudioSource.
		// These two names are the sources a caller can pass.
		Keep("Ariel").AddComponent<AudioSource>();
		Keep("OneshotSound").AddComponent<AudioSource>();
	}

	static FadeObject Arrow(string name, GameObject cursor)
	{
		GameObject arrow = Sprite(name, cursor);
		arrow.renderer.enabled = false;
		// The arrow starts hidden and fully clear. A later FadeIn turns the renderer on and lerps
		// the alpha from 0 to 1.
		arrow.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		return arrow.AddComponent<FadeObject>();
	}

	public static GameObject Clickable(string name, GameObject parent, string tag, string layer)
	{
		GameObject g = Sprite(name, parent);
		g.tag = tag;
		// InputManager raycasts only on its current layer, and Click branches on the HO and VR
		// layers and on the tags. The Collider is what the raycast hits.
		g.layer = LayerMask.NameToLayer(layer);
		g.AddComponent<Collider>();
		return g;
	}

	// An environment: its root stays active, its children wait for LoadAmbiente.
	static GameObject Environment(string name, System.Action<GameObject> content)
	{
		GameObject root = Obj(name);
		content(root);
		root.SetActiveRecursively(false);
		// Children are deactivated first and the root reactivated alone. In the other order the
		// root would end up inactive, and GameObject.Find would no longer reach it.
		root.active = true;
		return root;
	}

	// SHNO01_SCENE01: the camera, the screen's fader, the subtitles and the intro itself.
	public static void Intro()
	{
		MainCamera();
		GameObject fader = Sprite("ScreenFader");
		// The screen starts covered in opaque black. A fade step with fadeIn true calls FadeOut,
		// which clears the fader.
		fader.GetComponent<tk2dSprite>().color = new Color(0, 0, 0, 1);
		fader.AddComponent<FadeObject>();
		Obj("Subtitles").AddComponent<TextMesh>();
		Obj("SHNO01_SCENE01").AddComponent<SHNO01_SCENE01>();
	}

	// ACT01: the camera and its effects, and the environments AMOCT04 and AMOCT09.
	public static void Act01()
	{
		MainCamera();
		Environment("AMOCT04", env =>
		{
			Obj("AMOCT04_Effects", env).AddComponent<AMOCT04_Effects>();
			// HOEngine.FindHiddenObject removes the clicked object's name from the search list.
			// These names must match the list entries read from the hidden-objects XML.
			foreach (string hidden in new[] { "HO_CUP", "HO_RING", "HO_BOOK" }) Clickable(hidden, env, "Untagged", "HO");
			Clickable("BOX", env, "VrTrigger", "AM");
			GameObject trigger = Sprite("TRG_01", env);
			trigger.tag = "Trigger";
			// Trigger_AM.OnGameContinue turns the renderer back on once played. The trigger then
			// looks up its element by this object's name, TRG_01.
			trigger.renderer.enabled = false;
			trigger.AddComponent<Trigger_AM>();
			GameObject action = Sprite("ACT_01", env);
			action.renderer.enabled = false;
			action.AddComponent<Action>();
			Clickable("EXIT09", env, "Exit", "AM").transform.position = new Vector3(2f, 1f, 0f);
		});
		Environment("AMOCT09", env =>
		{
			Obj("AMOCT09_Effects", env).AddComponent<AMOCT09_Effects>();
			Clickable("ITEM_COIN", env, "Item", "AM");
			// StartMinigame loads the prefab under the active element's id, so this name matches
			// the minigame path registered above.
			Clickable("AMOCT09_MG01", env, "MgTrigger", "AM");
			// A ForceAngle of 180 fixes the exit arrow's angle regardless of where EXIT04 sits.
			Clickable("EXIT04", env, "Exit", "AM").AddComponent<ForceExitDirection>().ForceAngle = 180f;
		});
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
		// Every minigame part sits on layer MG. Only parts given a Collider can be hit by the
		// pointer's raycast.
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
			// Each of the three circles wraps a ring's transform, and the ring carries a Renderer.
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
		// The retry text starts hidden.
		retry.AddComponent<Renderer>().enabled = false;
		retry.AddComponent<RendererSetActive>();
		foreach (string button in new[] { "Receive", "Action1", "Action2", "Action3" }) Part(button, root, true);
		return root;
	}

	public static Camera MainCamera()
	{
		GameObject g = Obj("Main Camera");
		// Camera.main finds the camera only through this tag. Every camera cutscene step depends
		// on it.
		g.tag = "MainCamera";
		g.AddComponent<BloomAndLensFlares>();
		g.AddComponent<VortexEffect>().enabled = false;
		g.AddComponent<BlurEffect>().enabled = false;
		g.AddComponent<Cameraman>();
		// Cameraman's SetZoom, driven by tweens, sets the orthographicSize of this Camera.
		return g.AddComponent<Camera>();
	}
}
