/*
 * Tests the cursor on the kept scenes: each type's sprite and its one-second toggle, the exit
 * arrow's angle toward the exit under the pointer and its fading steps, and locking, showing and
 * the reset on a level load. The constructor runs one step and sets DEFAULT, so each test starts
 * from the default sprite.
 */
using UnityEngine;
using Xunit;

public class CursorTests : EngineTest
{
	Cursor cursor;
	tk2dSprite sprite;

	public CursorTests()
	{
		Scenes.Register();
		Host.Build(Scenes.Kept);
		cursor = GameObject.Find("Cursor").GetComponent<Cursor>();
		sprite = cursor.GetComponent<tk2dSprite>();
		Host.Run(Host.step);
		Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
	}

	[Fact]
	public void EachTypeShowsItsSpriteAndAnimatedOnesToggleEachSecond()
	{
		foreach (string type in new[] { "action", "talk", "zoom", "equip" })
		{
			Cursor.SetCursorType((Cursor.CursorType)System.Enum.Parse(typeof(Cursor.CursorType), type.ToUpper()));
			Assert.Equal("cursor_" + type + "01", sprite.spriteName);
			// 1.02 seconds is just over the one-second toggle, so each run lands after exactly one
			// swap.
			Host.Run(1.02f);
			Assert.Equal("cursor_" + type + "02", sprite.spriteName);
			Host.Run(1.02f);
			Assert.Equal("cursor_" + type + "01", sprite.spriteName);
		}
		Cursor.SetCursorType(Cursor.CursorType.WAIT);
		Host.Run(2.1f);
		Assert.Equal("cursor_wait", sprite.spriteName);
		Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
		Assert.Equal("cursor_default", sprite.spriteName);
	}

	/// <summary>
	/// Hovers the exit for one step and reads the cursor's z rotation. It then clears the hover and
	/// steps again, so the next reading starts with no exit hovered.
	/// </summary>
	static float ExitAngleOver(GameObject exit)
	{
		Host.Over(exit.name);
		Host.Run(Host.step);
		float angle = GameObject.Find("Cursor").transform.rotation.eulerAngles.z;
		Host.Over(null);
		Host.Run(Host.step);
		return angle;
	}

	[Fact]
	public void ExitArrowTurnsTowardTheExitUnderThePointerAndPlaysItsArrows()
	{
		GameObject left = null, up = null, right = null, forced = null;
		Host.Build(() =>
		{
			left = Scenes.Clickable("left", null, "Exit", "AM");
			left.transform.position = new Vector3(-1f, 0f, 0f);
			up = Scenes.Clickable("up", null, "Exit", "AM");
			up.transform.position = new Vector3(0f, 2f, 0f);
			right = Scenes.Clickable("right", null, "Exit", "AM");
			right.transform.position = new Vector3(1f, 1f, 0f);
			forced = Scenes.Clickable("forced", null, "Exit", "AM");
			forced.AddComponent<ForceExitDirection>().ForceAngle = 30f;
		});
		InputManager.currentLayer = LayerMask.NameToLayer("AM");
		InputManager.raycastEnabled = true;
		Assert.Equal(135f, ExitAngleOver(left), 3);
		Assert.Equal(0f, ExitAngleOver(up) % 360f, 3);
		Assert.Equal(270f, ExitAngleOver(right), 3);
		Assert.Equal(30f, ExitAngleOver(forced), 3);
		// Moving straight from one exit onto another, with no step off exits in between, keeps the
		// arrow at the first exit's 135 degrees.
		Host.Over("left");
		Host.Run(Host.step);
		Assert.Equal(135f, ExitAngleOver(right), 3);

		Host.Over("left");
		// After 1.1 seconds over an exit the cursor shows the exit sprite and the first step is
		// visible. 1.4 seconds later the third step is visible, and 0.1 seconds off the exit the
		// sprite is back to default with the steps hidden.
		Host.Run(1.1f);
		Assert.Equal("cursor_exit", sprite.spriteName);
		Assert.True(cursor.step1.renderer.enabled);
		Assert.True(cursor.step1.GetComponent<tk2dSprite>().color.a > 0f);
		Host.Run(1.4f);
		Assert.True(cursor.step3.GetComponent<tk2dSprite>().color.a > 0f);
		Host.Over(null);
		Host.Run(0.1f);
		Assert.Equal("cursor_default", sprite.spriteName);
		Assert.False(cursor.step1.renderer.enabled || cursor.step3.renderer.enabled);
	}

	[Fact]
	public void LockShowAndTheRebindOnALevelLoad()
	{
		cursor.LockCursor(true);
		Assert.False(cursor.renderer.enabled);
		Cursor.ShowCursor(true);
		Assert.True(cursor.renderer.enabled);
		Cursor.SetCursorType(Cursor.CursorType.TALK);
		// Loading MENU resets the type to DEFAULT, and its sprite with it, even though TALK was
		// set just before.
		Host.LoadLevel("MENU");
		Assert.Equal(Cursor.CursorType.DEFAULT, Cursor.currentCursorType);
		Assert.Equal("cursor_default", sprite.spriteName);
	}
}
