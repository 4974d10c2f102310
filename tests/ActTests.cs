/*
 * Plays ACT01 and checks each kind of element at its turn: the start, monologue, dialogue,
 * hidden-object search, close-up, trigger and action, exit, scene item, minigame, last dialogue
 * and the unlock rules. Most tests start the act, play up to the stage under test with PlayBefore,
 * then drive it with clicks and Host.Run and assert on element flags, scene objects and camera
 * effects. Some tests alter the loaded act first, by inserting elements with only an id or
 * changing a type, to check that the engine still picks the right element.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ActTests : ActTest
{
	static Interface Gui() { return GameObject.Find("_GUI").GetComponent<Interface>(); }
	static BloomAndLensFlares Bloom() { return Camera.main.GetComponent<BloomAndLensFlares>(); }

	[Fact]
	public void ActStartsWithMusicGammaGuiFirstEnvironmentAndASave()
	{
		// The save is deleted first, so the File.Exists check at the end can only pass if starting
		// the act writes one.
		File.Delete(HOEngine.SavePath("ACT01"));
		HOEngine.gammaCorrection = 0.7f;
		StartAct();
		AudioSource music = GameObject.Find("Ariel").audio;
		Assert.Equal("ACT01", music.clip.name);
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal(0.7f, Camera.main.GetComponent<GammaCorrection>().color.r);
		Assert.NotNull((object)Gui().guiInstance);
		Assert.True(Active("HO_CUP"));
		Assert.False(Active("ITEM_COIN"));
		Assert.Equal(0.8f, Bloom().bloomThreshhold);
		Assert.True(GameObject.Find("Cursor").renderer.enabled);
		Assert.True(File.Exists(HOEngine.SavePath("ACT01")));
		Assert.True(GameObject.Find("XMLReader").GetComponent<XMLReader>().LoadContinueActXml("ACT01").Ambienti[0].monologues[0].active);
	}

	[Fact]
	public void ExitSwitchesTheEnvironment()
	{
		StartAct();
		// Playing everything up to the exit lets the action unlock EXIT09, so its collider is on.
		PlayBefore(Stage.Exit);
		Assert.True(GameObject.Find("EXIT09").collider.enabled);
		Play(Stage.Exit);
		Assert.False(Active("HO_CUP") || Active("EXIT09"));
		Assert.True(Active("ITEM_COIN"));
		Assert.Equal("AMOCT09", LogicManager.currentEnvironmentName);
		Assert.InRange(Bloom().bloomThreshhold, 0.66f, 0.79f);
		Assert.True(GameObject.Find("EXIT04").collider.enabled);
		Assert.False(GameObject.Find("AMOCT09_MG01").collider.enabled);
		Assert.Null(Camera.main.GetComponent<GammaCorrection>());
	}

	[Fact]
	public void MonologueBlursTheViewAndUnlocksTheDialogueAtItsEnd()
	{
		StartAct();
		BlurEffect blur = Camera.main.GetComponent<BlurEffect>();
		TextMesh label = GameObject.Find("DialogueLabel").GetComponent<TextMesh>();
		// One second in, the monologue has started: the view is blurred, its first line shows and
		// picking is off.
		Host.Run(1f);
		Assert.True(blur.enabled);
		Assert.Equal(5, blur.iterations);
		Assert.Equal("Monologue MON_01, line 1.", label.text);
		Assert.False(InputManager.raycastEnabled);
		Program.Command("click");
		Assert.Equal("Monologue MON_01, line 2.", label.text);
		Program.Command("click");
		Assert.True(Le("MON_01").done);
		Assert.Equal(1, Le("DLG_01").activationCount);
		// The blur is already off 0.2 seconds after the last click, and a second after that the
		// dialogue unlocked by the monologue has started.
		Host.Run(0.2f);
		Assert.False(blur.enabled);
		Host.Run(1f);
		Assert.True(GameObject.Find("DialogueManager").GetComponent<DialogueManager>().isDialogueActive);
	}

	[Fact]
	public void DialogueIsClickedThroughLineByLine()
	{
		StartAct();
		((LE_Ambiente)Le("AMOCT04")).dialogues.Insert(0, new LE_Dialogue { id = "DLG_LOCKED" });
		PlayBefore(Stage.Dialogue);
		TextMesh label = GameObject.Find("DialogueLabel").GetComponent<TextMesh>();
		Host.Run(2f);
		Assert.Equal("Dialogue DLG_01, line 1.", label.text);
		Program.Command("click");
		Program.Command("click");
		Assert.Equal("Dialogue DLG_01, line 3.", label.text);
		Assert.False(Le("DLG_01").done);
		Program.Command("click");
		Assert.True(Le("DLG_01").done);
		Assert.False(GameObject.Find("DialogueManager").GetComponent<DialogueManager>().isDialogueActive);
		Assert.True(Le("HO_01").active);
	}

	[Fact]
	public void HiddenObjectSearchFindsObjectByObjectAndTheLastEndsIt()
	{
		StartAct();
		PlayBefore(Stage.Search);
		Host.Run(2f);
		TextMesh list = Gui().guiInstance.transform.Find("HOList").GetComponent<TextMesh>();
		Assert.Equal("Cup, Ring, Book", list.text);
		// A click on BOX during the search changes nothing, so the next click drops only Ring from
		// the list.
		Program.Command("click BOX");
		Program.Command("click HO_RING");
		Assert.Equal("Cup, Book", list.text);
		Assert.False(Active("HO_RING"));
		Program.Command("click HO_CUP");
		// Finding two of the three objects leaves the search not done; the third ends it and
		// unlocks the box.
		Assert.False(Le("HO_01").done);
		Program.Command("click HO_BOOK");
		Assert.True(Le("HO_01").done);
		Assert.True(Le("AMOCT04_BOX").active);
		Assert.True(GameObject.Find("BOX").collider.enabled);
	}

	[Fact]
	public void ProfileSearchEndsThroughItsOwnList()
	{
		StartAct();
		((LE_HiddenObject)Le("HO_01")).type = "profile";
		PlayBefore(Stage.CloseUp);
		Assert.Equal(HiddenObjectType.HP, HOEngine.currentHiddenObjectType);
		Assert.True(Le("HO_01").done);
		Assert.True(Le("AMOCT04_BOX").active);
	}

	[Fact]
	public void CloseUpGivesItsItemAndClosesDone()
	{
		StartAct();
		PlayBefore(Stage.CloseUp);
		LogicManager logic = LogicManager.InstanceLogicManager();
		Host.Run(1f);
		// The box opens as a clone. Taking the key puts the item in the inventory and the logic,
		// and turns off BOX's collider. The close-up is done only about two seconds later, when
		// the clone is gone and TRG_01 is unlocked.
		Program.Command("click BOX");
		Assert.True(Active("AMOCT04_BOX(Clone)"));
		Program.Command("click KEY");
		Assert.True(logic.FindItemIninventory("ITEM_KEY"));
		Assert.True(LogicManager.FindItemInLogic("ITEM_KEY").active);
		Assert.False(GameObject.Find("BOX").collider.enabled);
		Assert.False(Le("AMOCT04_BOX").done);
		Host.Run(2.1f);
		Assert.True(Le("AMOCT04_BOX").done);
		Assert.False(Active("AMOCT04_BOX(Clone)"));
		Assert.True(Le("TRG_01").active);
	}

	[Fact]
	public void TriggerAndActionPlayAndReportBack()
	{
		StartAct();
		((LE_Ambiente)Le("AMOCT04")).actions.Insert(0, new LE_Action { id = "ACT_LOCKED" });
		PlayBefore(Stage.TriggerAndAction);
		GameObject trigger = GameObject.Find("TRG_01"), action = GameObject.Find("ACT_01");
		// The trigger's renderer starts off and comes on once it plays. The environment stays not
		// done while the action is still left.
		Assert.False(trigger.renderer.enabled);
		Host.Run(1.1f);
		Assert.True(trigger.renderer.enabled);
		Assert.True(Le("TRG_01").done);
		Assert.False(Le("AMOCT04").done);
		Assert.True(Le("ACT_01").active);
		// The next element is started by calling StartByLogicPriority directly. 2.1 seconds later
		// the action has shown, is done and has unlocked EXIT09 once.
		LogicManager.InstanceLogicManager().StartByLogicPriority();
		Host.Run(2.1f);
		Assert.True(action.renderer.enabled);
		Assert.True(Le("ACT_01").done);
		Assert.True(Le("EXIT09").active);
		Assert.Equal(1, Le("EXIT09").activationCount);
	}

	[Fact]
	public void RewardItemsWhoseUnlocksRunAPassLeaveTheFinishedElementToComplete()
	{
		StartAct();
		// ITEM_KEY is added with EXIT09 in its last argument and made the reward of TRG_01 and of
		// the minigame, so finishing either one also runs the item's unlocks. Their environments
		// must still stay not done.
		LogicManager.AddLeInLogic("ITEM_KEY", false, false, new[] { "EXIT09" });
		Le("TRG_01").unlockItem = Le("AMOCT09_MG01").unlockItem = new[] { "ITEM_KEY" };
		PlayBefore(Stage.TriggerAndAction);
		Assert.True(Le("AMOCT04_BOX").done);
		Play(Stage.TriggerAndAction);
		Assert.True(Le("TRG_01").done && Le("ACT_01").done);
		Assert.False(Le("AMOCT04").done);
		Play(Stage.Exit);
		Play(Stage.Item);
		Play(Stage.Minigame);
		Assert.True(Le("AMOCT09_MG01").done);
		Assert.False(Le("AMOCT09").done);
	}

	[Fact]
	public void MonologuesActiveTogetherPlayOneAfterTheOther()
	{
		StartAct();
		PlayBefore(Stage.Item);
		LE_Ambiente ambiente = (LE_Ambiente)Le("AMOCT09");
		foreach (string id in new[] { "MON_02", "MON_03" })
		{
			// Two extra monologues are active at the same time, each with one line whose text is
			// its own id, so the label shows which one is playing.
			ambiente.monologues.Add(new LE_Monologue { id = id, active = true, unlockLogic = new[] { "EXIT04" } });
			XMLReader.monologues.Add(new fraseDialogo { id = id, frase = id });
		}
		TextMesh label = GameObject.Find("DialogueLabel").GetComponent<TextMesh>();
		LogicManager.InstanceLogicManager().StartByLogicPriority();
		Host.Run(1f);
		Assert.Equal("MON_02", label.text);
		Program.Command("click");
		// After the first one is clicked through it is done, and a second later the other one
		// shows.
		Assert.True(ambiente.monologues[0].done);
		Host.Run(1f);
		Assert.Equal("MON_03", label.text);
		Program.Command("click");
		Assert.True(ambiente.monologues[1].done);
	}

	[Fact]
	public void SceneItemGoesToTheInventoryAndAppliesItsUnlocks()
	{
		StartAct();
		PlayBefore(Stage.Item);
		GameObject coin = GameObject.Find("ITEM_COIN");
		Assert.False(LogicManager.InstanceLogicManager().FindItemIninventory("ITEM_COIN"));
		Play(Stage.Item);
		Assert.True(LogicManager.InstanceLogicManager().FindItemIninventory("ITEM_COIN"));
		Assert.True(coin == null);
		Assert.True(Le("AMOCT09_MG01").active);
		Assert.True(GameObject.Find("AMOCT09_MG01").collider.enabled);
		// DLG_02 needs two unlocks, so the coin's single unlock counts it once and leaves it
		// inactive.
		Assert.Equal(1, Le("DLG_02").activationCount);
		Assert.False(Le("DLG_02").active);
	}

	[Fact]
	public void ActMinigameWonMarksItDoneAndUnlocks()
	{
		StartAct();
		PlayBefore(Stage.Minigame);
		// Clicking the object opens the minigame as a clone. Winning it removes the clone, makes
		// the object unclickable and applies LOCK_EXIT04 and a second unlock of DLG_02.
		Program.Command("click AMOCT09_MG01");
		Assert.True(Active("AMOCT09_MG01(Clone)"));
		Play(Stage.Minigame);
		Assert.True(Le("AMOCT09_MG01").done);
		Assert.False(Active("AMOCT09_MG01(Clone)"));
		Assert.False(GameObject.Find("AMOCT09_MG01").collider.enabled);
		Assert.False(Le("EXIT04").active);
		Assert.False(GameObject.Find("EXIT04").collider.enabled);
		// This is DLG_02's second unlock, so a second later its first line shows.
		Assert.Equal(2, Le("DLG_02").activationCount);
		Host.Run(1f);
		Assert.Equal("Dialogue DLG_02, line 1.", GameObject.Find("DialogueLabel").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void LastDialogueEndsTheActAndTheNextLevelLoads()
	{
		// A level named END is registered with an empty build, so the load that the act's end asks
		// for has a level to reach.
		Host.AddLevel("END", () => { });
		StartAct();
		PlayBefore(Stage.LastDialogue);
		Play(Stage.LastDialogue);
		// The level change is only checked after one more step.
		Host.Run(Host.step);
		Assert.Equal("END", Application.loadedLevelName);
		Assert.Null(LogicManager.currentAct);
	}

	[Fact]
	public void UnlockRulesGotoLockAndActivationCounts()
	{
		StartAct();
		LogicManager logic = LogicManager.InstanceLogicManager();
		// DLG_02's activation is 2: the first unlock counts without activating it, the second
		// activates it, and a third still raises the count, to 3.
		logic.UnlockLogic("DLG_02");
		Assert.False(Le("DLG_02").active);
		logic.UnlockLogic("DLG_02");
		Assert.True(Le("DLG_02").active);
		logic.UnlockLogic("DLG_02");
		Assert.Equal(3, Le("DLG_02").activationCount);
		// Here LOCK_EXIT04 deactivates EXIT04 and GOTO_AMOCT09 switches the environment. After the
		// switch, EXIT04's collider stays off because EXIT04 is locked.
		logic.UnlockLogic("LOCK_EXIT04");
		Assert.False(Le("EXIT04").active);
		logic.UnlockLogic("GOTO_AMOCT09");
		Assert.Equal("AMOCT09", LogicManager.currentEnvironmentName);
		Assert.False(GameObject.Find("EXIT04").collider.enabled);
	}

	[Fact]
	public void ResumedActComesBackAsSaved()
	{
		StartAct();
		PlayBefore(Stage.Minigame);
		HOEngine.SaveAct();
		// With isLoadingAct set, the load resumes the saved act and clears the flag. The act is
		// back in AMOCT04 with the played elements done and their objects shown, disabled or
		// unclickable.
		HOEngine.isLoadingAct = true;
		Host.LoadLevel("ACT01");
		Assert.False(HOEngine.isLoadingAct);
		Assert.Equal("AMOCT04", LogicManager.currentEnvironmentName);
		Assert.True(Le("TRG_01").done && Le("ACT_01").done && Le("AMOCT04_BOX").done);
		Assert.True(GameObject.Find("TRG_01").renderer.enabled);
		Assert.False(GameObject.Find("TRG_01").GetComponent<Trigger_AM>().enabled);
		Assert.True(GameObject.Find("ACT_01").renderer.enabled);
		Assert.False(GameObject.Find("BOX").collider.enabled);
		// HO_CUP, already found, is gone only after a step. Loading AMOCT09 by hand then checks
		// that no object tagged Item is placed in it.
		Host.Run(Host.step);
		Assert.False(Active("HO_CUP"));
		Assert.True(LogicManager.InstanceLogicManager().FindItemIninventory("ITEM_KEY"));
		LogicManager.LoadAmbiente("AMOCT09");
		Host.Run(Host.step);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
		Assert.True(GameObject.Find("AMOCT09_MG01").collider.enabled);
	}

	[Fact]
	public void NextLogicSceneDropsTheGuiAndTheActAndLoadsTheNextLevel()
	{
		Host.AddLevel("END", () => { });
		StartAct();
		GameObject gui = Gui().guiInstance;
		// Moving on destroys the GUI instance and clears the act at once; the level change shows
		// only after a step.
		LogicManager.StartNextLogicScene();
		Assert.True(gui == null);
		Assert.Null(LogicManager.currentAct);
		Host.Run(Host.step);
		Assert.Equal("END", Application.loadedLevelName);
	}
}
