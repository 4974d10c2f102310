/*
 * Checks the act data two ways. The first test reads ACT01 straight from the reader and checks its
 * environments and their elements' fields. The second starts the act, changes a few element and
 * item states, saves, and reads the saved act and items back to see that those states survive.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ActDataTests : ActTest
{
	[Fact]
	public void Act01HasItsEnvironmentsElementKindsAndUnlocks()
	{
		Atto act = Scenes.Obj("reader").AddComponent<XMLReader>().LoadActXml("ACT01");
		Assert.Equal("AMOCT04", act.startingAmbienteName);
		LE_Ambiente oct04 = act.Ambienti[0], oct09 = act.Ambienti[1];
		Assert.Equal(new[] { "AMOCT04", "AMOCT09" }, act.Ambienti.Select(a => a.id));
		Assert.True(oct04.monologues[0].active);
		Assert.Equal(new[] { "DLG_01" }, oct04.monologues[0].unlockLogic);
		Assert.Equal("object", oct04.hiddenObjects[0].type);
		Assert.Equal(new[] { "ITEM_KEY" }, oct04.visteRavvicinate[0].unlockItem);
		Assert.Single(oct04.triggers);
		Assert.Single(oct04.actions);
		Assert.Equal(new[] { "GOTO_AMOCT09" }, oct04.exits[0].unlockLogic);
		Assert.Equal(new[] { "AMOCT09_MG01", "DLG_02" }, oct09.objects[0].unlockLogic);
		Assert.Equal(new[] { "LOCK_EXIT04", "DLG_02" }, oct09.minigames[0].unlockLogic);
		// activation is the number of unlocks an element waits for: DLG_02 needs 2 and DLG_01
		// needs 1, as UnlockRulesGotoLockAndActivationCounts shows with DLG_02 turning active only
		// on its second unlock.
		Assert.Equal(2, oct09.dialogues[0].activation);
		Assert.Equal(1, oct04.dialogues[0].activation);
		Assert.Null(oct04.dialogues[0].unlockItem);
	}

	[Fact]
	public void SavedActComesBackWithEachElementsAndItemsState()
	{
		StartAct();
		Le("MON_01").done = true;
		Le("DLG_02").activationCount = 1;
		Le("EXIT04").active = false;
		LogicManager.FindItemInLogic("ITEM_KEY").active = true;
		HOEngine.SaveAct();
		// With the in-memory item list cleared, the ITEM_KEY flag checked at the end has to come
		// back through LoadContinueItemsXml.
		LogicManager.ActInventoryItemList = null;

		XMLReader reader = GameObject.Find("XMLReader").GetComponent<XMLReader>();
		Atto saved = reader.LoadContinueActXml("ACT01");
		reader.LoadContinueItemsXml();
		LE_Ambiente oct04 = saved.Ambienti[0], oct09 = saved.Ambienti[1];
		Assert.True(oct04.monologues[0].done);
		// The first dialogue was never touched, so it must come back not done, while the states
		// changed above must come back as set.
		Assert.False(oct04.dialogues[0].done);
		Assert.Equal(1, oct09.dialogues[0].activationCount);
		Assert.Equal(2, oct09.dialogues[0].activation);
		Assert.False(oct09.exits[0].active);
		Assert.Equal(new[] { "LOCK_EXIT04", "DLG_02" }, oct09.minigames[0].unlockLogic);
		Assert.True(LogicManager.FindItemInLogic("ITEM_KEY").active);
		Assert.False(LogicManager.FindItemInLogic("ITEM_COIN").active);
	}
}
