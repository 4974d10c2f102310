/*
 * Base for the act tests. The constructor resets the engine flags and builds the kept scenes. The
 * helpers start ACT01 and replay stages as console commands. Each stage's script assumes that
 * every earlier stage has already run.
 */
using System.IO;
using UnityEngine;

/// <summary>ACT01 as the start builds it, played in stages through the start's own commands.</summary>
public abstract class ActTest : EngineTest
{
	protected enum Stage { Monologue, Dialogue, Search, CloseUp, TriggerAndAction, Exit, Item, Minigame, LastDialogue }

	/// <summary>
	/// Play indexes these rows by (int)stage, so the rows must stay in the same order as the Stage
	/// enum.
	/// </summary>
	static readonly string[][] Stages = {
		new[] { "wait 1", "click", "click" },
		new[] { "wait 2", "click", "click", "click" },
		new[] { "wait 2", "click HO_CUP", "click HO_RING", "click HO_BOOK" },
		new[] { "wait 1", "click BOX", "wait 0.5", "click KEY", "wait 2.5" },
		new[] { "wait 3.5" },
		new[] { "click EXIT09", "wait 1" },
		new[] { "click ITEM_COIN", "wait 0.5" },
		new[] { "click AMOCT09_MG01", "wait 3.5", "click Action1", "click Action3", "click Action1", "wait 8" },
		new[] { "wait 1", "click", "click" },
	};

	protected ActTest()
	{
		// Every test uses the same fixed folder under the system temp path.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "hogame-tests");
		HOEngine.isLoadingAct = false;
		HOEngine.isVideoExtra = false;
		HOEngine.gammaCorrection = 0.5f;
		Scenes.Register();
		Host.Build(Scenes.Kept);
	}

	protected static void StartAct() { Host.LoadLevel("ACT01"); }

	protected static void PlayBefore(Stage stage)
	{
		// Plays the stages before the given one, not including it, so PlayBefore(Stage.Monologue)
		// plays nothing.
		for (Stage s = Stage.Monologue; s < stage; s++) Play(s);
	}

	protected static void Play(Stage stage)
	{
		foreach (string command in Stages[(int)stage]) Program.Command(command);
	}

	protected static LogicElement Le(string id) { return LogicManager.FindLeInLogic(id); }

	protected static bool Active(string name) { return GameObject.Find(name) != null; }
}
