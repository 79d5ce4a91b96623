/*
 * Plays the scene and reads the water's textures: the cube's ray splashes the height map, the
 * normal map and projector shadow follow, a missed ray leaves still water until a click, and
 * caustic frames and HeightToNormal are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaterTests : SceneTest {
	/// <summary>
	/// HeightToNormal gives this colour for flat heights; the mirrored sums to 1 below show 0.5 in
	/// g and b means no slope.
	/// </summary>
	static readonly Color FlatNormal = new Color(0f, 0.5f, 0.5f, 1f);

	static Texture2D Map(string name) => (Texture2D)Get<Renderer>("Water").material.GetTexture(name);

	// Cells of the 64 x 64 map that differ from still water.
	static int Moved(Texture2D map, Color still = default) => Enumerable.Range(0, 64 * 64).Count(i => !map.GetPixel(i % 64, i / 64).Equals(still));

	[Fact]
	public void TheCubesRaySplashesTheWaveSpreadsAndTheMapsFollow() {
		Scene.Play(4);
		int splashed = Moved(Map("_HeightMap"));
		Scene.Play(12);
		// The splash after 4 frames moves at least one cell and fewer than after 16, so the wave
		// spreads.
		Assert.InRange(splashed, 1, Moved(Map("_HeightMap")) - 1);
		Assert.NotEqual(0, Moved(Map("_NormalMap"), FlatNormal));
		Material projector = Get<Projector>("Projector").material;
		Assert.NotEqual(0, Moved((Texture2D)projector.GetTexture("_ShadowTex")));
		Assert.Equal("caustic15", projector.GetTexture("_CausticTex").name);
	}

	[Fact]
	public void ARayThatMissesTheWaterLeavesItStillAndAClickSplashesIt() {
		Find("PLAYER_CUBE").transform.position = new Vector3(3f, 3f, 3f);
		Find("Player").transform.position = new Vector3(9f, 1f, 0f);
		Scene.Play(10);
		Assert.Equal(0, Moved(Map("_HeightMap")));
		Assert.Equal(0, Moved(Map("_NormalMap"), FlatNormal));

		// Through the camera's fixed 60 degree ray, this screen point lands on the water.
		Input.mousePosition = new Vector3(367f, 604f, 0f);
		Scene.Play(4, KeyCode.Mouse0);
		Assert.NotEqual(0, Moved(Map("_HeightMap")));
	}

	[Fact]
	public void WithoutAProjectorAndPastAListedObjectWithoutWaterTheCubesRayStillSplashes() {
		Get<WaterSim2DManager>("WaterSimulationManager").WaterSimGameObjects.Insert(0, Find("Player"));
		Find("Projector").transform.SetParent(null);
		Scene.Play(4);
		Assert.NotEqual(0, Moved(Map("_HeightMap")));
	}

	[Fact]
	public void TheProjectorCyclesThroughFewerThan30CausticFrames() {
		// Three frames remain; as 16 frames show caustic15 above, frame 4 shows index 3, which
		// wraps to caustic0.
		Get<WaterSim2D>("Water").CausticTextureFrames.RemoveRange(3, 27);
		Scene.Play(4);
		Assert.Equal("caustic0", Get<Projector>("Projector").material.GetTexture("_CausticTex").name);
	}

	[Fact]
	public void HeightToNormalGivesFlatWaterTheFlatNormalAndARaisedCellAMirroredPattern() {
		Assert.All(Util.HeightToNormal(new float[25], 5, 5), normal => Assert.Equal(FlatNormal, normal));
		float[] raised = new float[25];
		raised[12] = 1f;
		Color[] normals = Util.HeightToNormal(raised, 5, 5);
		for (int y = 0; y < 5; ++y) {
			for (int x = 0; x < 5; ++x) {
				// With one raised middle cell, mirroring across x keeps g and flips b about 0.5,
				// and across y keeps b and flips g.
				Color normal = normals[y * 5 + x], acrossX = normals[y * 5 + 4 - x], acrossY = normals[(4 - y) * 5 + x];
				Assert.Equal(normal.g, acrossX.g, 5);
				Assert.Equal(1f, normal.b + acrossX.b, 5);
				Assert.Equal(normal.b, acrossY.b, 5);
				Assert.Equal(1f, normal.g + acrossY.g, 5);
			}
		}
	}
}
