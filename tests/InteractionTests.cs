/*
 * Checks what Space does in the scene: a grief statue's description and sound last until the
 * player leaves its volume, with nothing registered only a log line appears, the first object
 * registered takes the interaction, and the book joins the inventory and pages through within
 * bounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InteractionTests : SceneTest {
	[Fact]
	public void SpaceInAGriefStatuesVolumeShowsItsDescriptionUntilThePlayerLeaves() {
		// Walking right and then standing still leaves the player inside the DenialStatue's volume
		// before Space is pressed.
		Scene.Play(80, KeyCode.RightArrow);
		Scene.Play(40);
		Scene.Play(1, KeyCode.Space);
		Assert.Equal(Get<DenialStatue>("DenialStatue").Description, Assert.Single(GUI.drawn).content);
		Assert.True(Get<AudioSource>("DenialStatueInteractionSound").isPlaying);
		Scene.Play(90, KeyCode.RightArrow);
		Assert.Single(Lines("Exited Volume"));
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void SpaceWithNothingRegisteredOnlyLogs() {
		Scene.Play(1, KeyCode.Space);
		Assert.Equal(new[] { "Interaction triggered" }, Lines("Interaction"));
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void TheFirstRegisteredTakesTheInteractionAndTheStatueOnlyLogs() {
		// Statue is moved into range a frame before Switch, so it is registered first and takes
		// the Space press, which only logs.
		Find("Statue").transform.position = Vector3.up;
		Scene.Play(1);
		Find("Switch").transform.position = Vector3.up;
		Scene.Play(1);
		Scene.Play(1, KeyCode.Space);
		Assert.Equal(new[] { "Statue Interaction triggered." }, Lines("Interaction triggered."));
		Assert.Single(Lines("Interaction processed"));
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void TheBookGoesIntoTheInventoryAndItsPagesTurnWithinBounds() {
		Find("Book").transform.position = Vector3.up;
		Scene.Play(1);
		Assert.Equal(ItemType.Book, Get<Inventory>("Inventory").CurrentSelection());
		Scene.Play(1, KeyCode.Space);
		Assert.Equal("page0", Assert.Single(GUI.drawn).content);

		string Turn(KeyCode key) {
			Scene.Play(1, key);
			return Assert.Single(GUI.drawn).content;
		}
		// Three presses of X go past the last page and three of Z past the first, so the page
		// stops at page2 and page0.
		KeyCode[] keys = { KeyCode.X, KeyCode.X, KeyCode.X, KeyCode.Z, KeyCode.Z, KeyCode.Z };
		Assert.Equal(new[] { "page1", "page2", "page2", "page1", "page0", "page0" }, keys.Select(Turn).ToArray());
		Scene.Play(1, KeyCode.C);
		Assert.Empty(GUI.drawn);

		// Moving the book away and back enters its volume a second time, yet no second slot
		// appears for it.
		Find("Book").transform.position = Vector3.up * 50f;
		Scene.Play(1);
		Find("Book").transform.position = Vector3.up;
		Scene.Play(1);
		Assert.Equal(2, Lines("Entered Volume").Length);
		Assert.Null(Find("Slot1"));
	}
}
