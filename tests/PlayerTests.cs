/*
 * Plays the scene with movement keys and checks the player: walking, one jump per landing,
 * footprints that expire, the debug cube moving in its own frame, the camera following, and ground
 * chunks spawned and dropped.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest {
	static Transform Player => Find("Player").transform;

	static GameObject[] Footprints() => Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.name == "decal_snow(Clone)").ToArray();

	// The x of the ground chunks in play.
	static float[] Chunks() => Object.FindObjectsOfType(typeof(MeshCollider)).Cast<Component>().Select(c => c.transform.position).Where(p => p.y == 0f && p.z == 0f).Select(p => p.x).OrderBy(x => x).ToArray();

	[Fact]
	public void TheAxisWalksAndTheButtonJumpsOnceUntilTheGroundIsFound() {
		Scene.Play(30, KeyCode.RightArrow);
		float walked = Player.position.x;
		Assert.True(walked > 0f);
		Scene.Play(60, KeyCode.A);
		Assert.True(Player.position.x < walked);

		// This press comes while still in the air and must not jump, so IsInAir goes True and
		// False only once.
		Scene.Play(1, KeyCode.Joystick1Button0);
		Scene.Play(1);
		Scene.Play(1, KeyCode.Joystick1Button0);
		Scene.Play(60);
		Assert.Equal(new[] { "IsInAir: True", "IsInAir: False" }, Lines("IsInAir"));
		Assert.Equal(1f, Player.position.y, 4);
	}

	[Fact]
	public void MovingLeavesFootprintsThatExpireWhileTheTemplateStays() {
		// With 1/60 s frames, 40 idle frames are about 0.67 s, past this 0.5 s lifetime, so the
		// clones go while the template stays.
		Get<DecalDestroy>("decal_snow").lifetime = 0.5f;
		Scene.Play(12, KeyCode.LeftArrow);
		GameObject[] footprints = Footprints();
		Assert.Equal(3, footprints.Count(f => f.transform.position.z == 0f));
		Assert.Equal(4, footprints.Count(f => f.transform.position.z == 20f));
		Scene.Play(40);
		Assert.Empty(Footprints());
		Assert.NotNull(Find("decal_snow"));
	}

	[Fact]
	public void TheDebugCubeMovesAlongItsOwnAxes() {
		Transform cube = Find("PLAYER_CUBE").transform;
		// Turned 90 degrees about y, local x lies along world z and local z along world x, so
		// Right shows on z and W on x.
		cube.rotation = Quaternion.Euler(0f, 90f, 0f);
		Scene.Play(60, KeyCode.RightArrow);
		Assert.Equal(0f, cube.position.x, 3);
		Assert.Equal(19.7f, cube.position.z, 3);
		Scene.Play(60, KeyCode.W);
		Assert.Equal(0.3f, cube.position.x, 3);
	}

	[Fact]
	public void TheCameraStartsAtTheOffsetThenFollowsXAndLooksAtThePlayer() {
		Transform camera = Find("Main Camera").transform;
		Scene.Play(1);
		Assert.Equal(new Vector3(0f, 2f, -2f), camera.position);
		Scene.Play(60, KeyCode.RightArrow);
		Assert.Equal(new Vector3(Player.position.x, 2f, -2f), camera.position);
		// The forward axis is (0, -1, 2) normalised, so from (x, 2, -2) the camera looks at a
		// point one unit down and two ahead.
		Vector3 looking = camera.rotation * new Vector3(0f, 0f, 1f);
		Assert.Equal(0f, looking.x, 4);
		Assert.Equal(-0.4472f, looking.y, 4);
		Assert.Equal(0.8944f, looking.z, 4);
	}

	[Fact]
	public void WalkingOntoTheNextChunkSpawnsOneBeyondAndDropsTheFarthest() {
		// Chunks at 0, 10 and 20 mean one was added ahead and the farthest dropped, keeping three.
		Scene.Play(150, KeyCode.RightArrow);
		Assert.Equal(new[] { "Entered is moving right function." }, Lines("Entered is moving"));
		Assert.Equal(new[] { 0f, 10f, 20f }, Chunks());
	}

	[Fact]
	public void WalkingLeftSpawnsTheChunkOnTheLeft() {
		Scene.Play(150, KeyCode.LeftArrow);
		Assert.Equal(new[] { "Entered is moving left function." }, Lines("Entered is moving"));
		Assert.Equal(new[] { -20f, -10f, 0f }, Chunks());
	}
}
