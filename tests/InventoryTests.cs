/*
 * Drives the inventory with keys and reads the slot images: Q, W and E add flower, knife and
 * branch, O and P move the selection back and forth with wrap-around, and D deletes the chosen
 * item, whose sprite name ends in " selected".
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : SceneTest {
	static ItemType Selection => Get<Inventory>("Inventory").CurrentSelection();

	static string Sprite(int slot) => Get<Image>("Slot" + slot).sprite.name;

	[Fact]
	public void KeysAddSelectWrapAndDelete() {
		Scene.Play(1, KeyCode.Q);
		Scene.Play(1, KeyCode.W);
		Scene.Play(1, KeyCode.E);
		Assert.Equal(new[] { "Flower selected", "Knife", "Branch" }, new[] { Sprite(0), Sprite(1), Sprite(2) });
		Assert.Same(Find("Canvas").transform, Find("Slot1").transform.parent);
		Assert.Equal(new Vector3(40f, -4f, 0f), Find("Slot1").transform.localPosition);
		Assert.Equal(ItemType.Flower, Selection);

		Scene.Play(1, KeyCode.O);
		Assert.Equal(ItemType.Branch, Selection);
		Assert.Equal("Branch selected", Sprite(2));
		Scene.Play(1, KeyCode.P);
		Assert.Equal(ItemType.Flower, Selection);

		Scene.Play(1, KeyCode.D);
		Assert.Equal(ItemType.Knife, Selection);
		Assert.Equal(new[] { "Knife selected", "Branch" }, new[] { Sprite(0), Sprite(1) });
		Assert.Null(Find("Slot2"));
	}

	[Fact]
	public void EmptyGivesNoneAndTheLastSlotsDeletionSelectsTheOneBefore() {
		// With nothing held, P, O and D must change nothing before the first item is added.
		Scene.Play(1);
		Assert.Equal(ItemType.NONE, Selection);
		Scene.Play(1, KeyCode.P);
		Scene.Play(1, KeyCode.O);
		Scene.Play(1, KeyCode.D);
		Scene.Play(1, KeyCode.Q);
		Assert.Equal("Flower selected", Sprite(0));

		Scene.Play(1, KeyCode.W);
		Scene.Play(1, KeyCode.P);
		// Deleting the knife in the last slot moves the selection to the flower before it.
		Scene.Play(1, KeyCode.D);
		Assert.Equal(ItemType.Flower, Selection);
		Assert.Equal("Flower selected", Sprite(0));
		Scene.Play(1, KeyCode.D);
		Assert.Equal(ItemType.NONE, Selection);
	}

	[Fact]
	public void ItemsBeyondWholeColumnsAreLaidOutToo() {
		// With two rows, the third item is left outside the filled groups and must still get a
		// position and a sprite.
		Get<Inventory>("Inventory").rowCount = 2;
		Scene.Play(1, KeyCode.Q);
		Scene.Play(1, KeyCode.W);
		Scene.Play(1, KeyCode.E);
		Assert.Equal(new Vector3(4f, -40f, 0f), Find("Slot2").transform.localPosition);
		Assert.Equal("Branch", Sprite(2));
	}
}
