using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that Unity would load from a scene file, joined as the scripts expect,
/// and plays it a step at a time. Templates stand out of play, below the world.
/// </summary>
public static class Scene {
	/// <summary>
	/// Far under the ground quad at y 0, so a downward ray from above reaches the ground before any
	/// template.
	/// </summary>
	static readonly Vector3 OutOfPlay = new Vector3(0f, -100f, 0f);

	// Holds the keys for the given frames, then lets them go.
	public static void Play(int frames, params KeyCode[] keys) {
		Input.Hold(keys);
		for (int i = 0; i < frames; ++i)
			PlayerLoop.Step();
		Input.Hold();
	}

	/// <summary>
	/// Order matters where one object is handed to another: the decal comes before the player and
	/// the cube, the player before the loader, camera and world, and the inventory before the book.
	/// </summary>
	public static void Build() {
		GameObject decal = Make("decal_snow", OutOfPlay);
		decal.AddComponent<DecalDestroy>();

		// The capsule's defaults are height 2 and radius 0.5, so at y 1 its bottom sits at y 0, on
		// the ground.
		GameObject player = Make("Player", Vector3.up);
		player.AddComponent<Rigidbody>();
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<MovementScript>().decal_snow = decal;
		player.AddComponent<PlayerInteraction>();

		// Scale 10 makes a floor 10 by 10, from -5 to 5 in x and z.
		Quad("Ground", Vector3.zero, 10f);
		ChunkLoadingScript chunks = Make("ChunkLoader", Vector3.zero).AddComponent<ChunkLoadingScript>();
		chunks.Player = player;
		chunks.GroundPrefab = Quad("GroundPrefab", OutOfPlay, 10f);

		GameObject camera = Make("Main Camera", Vector3.zero);
		// Camera.main finds the camera by this tag.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<FollowCameraScript>().Target = player;

		Make("World", Vector3.zero).AddComponent<WorldSystem>().Player = player;
		// The statues stand 3 apart along x, from 3 to 21, so the player meets them one at a time.
		Place<DenialStatue>("DenialStatue", 3f, "Denial. This is not happening; the snow will melt by morning.");
		Place<AngerStatue>("AngerStatue", 6f, "Anger. The cold takes and takes and gives nothing back.");
		Place<BargainingStatue>("BargainingStatue", 9f, "Bargaining. One more lantern lit, and perhaps the path stays open.");
		Place<DepressionStatue>("DepressionStatue", 12f, "Depression. The white goes on in every direction.");
		Place<AcceptanceStatue>("AcceptanceStatue", 15f, "Acceptance. The footprints fill in, and that is all right.");
		Place<InteractableStatue>("Statue", 18f, "A statue.");
		Place<InteractableSwitch>("Switch", 21f, "A switch.");

		GameObject canvas = Ui("Canvas", null);
		canvas.AddComponent<CanvasScaler>();
		canvas.AddComponent<CanvasHandler>();
		GameObject panel = Ui("Inventory", canvas.transform);
		Inventory inventory = panel.AddComponent<Inventory>();
		inventory.rowCount = 1;
		inventory.slotPaddingLeft = 4f;
		inventory.slotPaddingTop = 4f;
		inventory.slotSize = 32f;
		PlayerInventoryTester_DELETE tester = panel.AddComponent<PlayerInventoryTester_DELETE>();
		tester.inventory = inventory;
		tester.itemFlower = ItemTemplate("Flower", ItemType.Flower);
		tester.itemKnife = ItemTemplate("Knife", ItemType.Knife);
		tester.itemBranch = ItemTemplate("Branch", ItemType.Branch);

		Book book = Place<Book>("Book", 24f, "A book left in the snow.");
		book.invetory = inventory;
		book.itemBook = ItemTemplate("BookItem", ItemType.Book);
		// AddComponent gives each public List field an empty list, so pages can be added at once.
		for (int i = 0; i < 3; ++i)
			book.Pages.Add(Blank("page" + i));

		for (int i = 0; i < 6; ++i) {
			// The shrines stand 5 apart, at x 0 to 25 and z 3.
			GameObject shrine = Make("Shrine" + i, new Vector3(5f * i, 0f, 3f));
			shrine.tag = "Shrine";
			// SetParent keeps the world place, so the light ends one unit above its shrine in
			// world space.
			GameObject light = Make("ShrineLight" + i, shrine.transform.position + Vector3.up, shrine.transform);
			light.AddComponent<Light>().range = 2f;
			light.AddComponent<LightFlickerScript>();
		}
		Make("Whiteout", Vector3.zero).AddComponent<WhiteoutTimingSystem>();

		GameObject water = Quad("Water", new Vector3(0f, 0f, 20f), 4f);
		water.AddComponent<Renderer>().material = Plain("Custom/Water");
		WaterSim2D sim = water.AddComponent<WaterSim2D>();
		for (int i = 0; i < 30; ++i)
			sim.CausticTextureFrames.Add(Blank("caustic" + i));
		Make("Projector", new Vector3(0f, 5f, 20f), water.transform).AddComponent<Projector>().material = Plain("Projector/Caustics");
		Make("WaterSimulationManager", Vector3.zero).AddComponent<WaterSim2DManager>().WaterSimGameObjects.Add(water);
		GameObject cube = Make("PLAYER_CUBE", new Vector3(0f, 1f, 20f));
		cube.AddComponent<SphereCollider>();
		cube.AddComponent<DebugMoveScript>().decal_snow = decal;

		GameObject grass = Make("Grass", new Vector3(2f, 0f, 2f));
		grass.AddComponent<Renderer>().material = Plain("Standard");
		grass.AddComponent<GrassCollision>();

		GameObject snow = Make("SnowSystem", Vector3.zero);
		SnowSystemManager snowManager = snow.AddComponent<SnowSystemManager>();
		snowManager.SnowObjectsRTLayer0 = new RenderTexture(512, 512, 24) { name = "SnowDeformationRT" };
		GameObject snowCamera = Make("SnowCamera", new Vector3(0f, 20f, 0f));
		// A quarter turn about x points the camera straight down. Orthographic size 10 covers 20
		// units from top to bottom.
		snowCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		snowManager.SnowObjectsCameraLayer0 = snowCamera.AddComponent<Camera>();
		snowManager.SnowObjectsCameraLayer0.orthographicSize = 10f;
		SnowCamera snowCameraScript = snowCamera.AddComponent<SnowCamera>();
		snowCameraScript.m_clearBlock = Make("SnowClearBlock", Vector3.zero);
		snowCameraScript.m_topLeft_debug = Make("SnowTopLeftMarker", Vector3.zero);
		snowCameraScript.m_bottomRight_debug = Make("SnowBottomRightMarker", Vector3.zero);
		for (int i = 0; i < 2; ++i) {
			GameObject patch = Make("SnowPatch" + i, new Vector3(6f * i - 3f, 0f, -2f));
			patch.tag = "SnowLinked_Layer0";
			patch.AddComponent<Renderer>().material = Plain("Custom/DeformableSnow");
			patch.AddComponent<DeformableSnow>().m_snowSystemManager = snow;
		}

		GameObject clouds = Make("Clouds", new Vector3(0f, 30f, 0f));
		clouds.AddComponent<Renderer>().material = Plain("Custom/Clouds");
		clouds.AddComponent<CloudAnim>().Clouds = clouds;
		GameObject highClouds = Make("HighClouds", new Vector3(0f, 40f, 0f));
		highClouds.AddComponent<Renderer>().material = Plain("Custom/Clouds");
		highClouds.AddComponent<CloudPanning>();

		Make("Expander", new Vector3(0f, 5f, 10f)).AddComponent<expand>();
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null) {
		GameObject made = new GameObject(name);
		made.transform.SetParent(parent);
		made.transform.position = position;
		return made;
	}

	static GameObject Ui(string name, Transform parent) {
		GameObject made = new GameObject(name);
		// This RectTransform replaces the plain Transform that every new GameObject gets.
		made.AddComponent<RectTransform>().SetParent(parent);
		return made;
	}

	static Texture2D Blank(string name) => new Texture2D(64, 64) { name = name };

	static Material Plain(string shader) => new Material(Shader.Find(shader));

	// A 1x1 quad mesh laid flat by a quarter turn about x, with a MeshCollider.
	static GameObject Quad(string name, Vector3 position, float scale) {
		GameObject quad = Make(name, position);
		// A quarter turn about x lays the quad's x-y square flat in x and z, so its mesh is flat
		// in y.
		quad.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		quad.transform.localScale = Vector3.one * scale;
		quad.AddComponent<MeshFilter>().mesh = new Mesh {
			vertices = new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) },
			triangles = new[] { 0, 3, 1, 3, 0, 2 }
		};
		quad.AddComponent<MeshCollider>();
		return quad;
	}

	// A tall trigger volume on the player's way, with its two sound objects.
	static T Place<T>(string name, float x, string description) where T : Interactable {
		GameObject placed = Make(name, new Vector3(x, 1f, 0f));
		// A size of 1 by 4 by 1, centred at y 1, spans y -1 to 3, which covers the player's
		// capsule at y 0 to 2.
		placed.AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 1f);
		T interactable = placed.AddComponent<T>();
		interactable.Description = description;
		// The sound objects are children at the object's own place, so they move with it.
		interactable.InteractionSoundGO = Make(name + "InteractionSound", placed.transform.position, placed.transform);
		interactable.InteractionSoundGO.AddComponent<AudioSource>();
		interactable.AmbientSoundGO = Make(name + "AmbientSound", placed.transform.position, placed.transform);
		interactable.AmbientSoundGO.AddComponent<AudioSource>();
		return interactable;
	}

	static GameObject ItemTemplate(string name, ItemType type) {
		// Item templates are UI objects with no parent, set under the world like the other
		// templates.
		GameObject template = Ui(name, null);
		template.transform.position = OutOfPlay;
		Item item = template.AddComponent<Item>();
		item.type = type;
		item.selectedSprite = new Sprite { name = name + " selected" };
		item.unselectedSprite = new Sprite { name = name };
		template.AddComponent<Image>();
		return template;
	}
}
