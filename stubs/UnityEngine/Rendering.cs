// Stand-in for the Unity engine: renderers, materials that keep their properties, textures that
// keep their pixels, cameras, lights, projectors, sound and sprites. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Renderer : Component {
		Material instance;

		// Like Unity, the first read gives this renderer a copy of its own.
		public Material material {
			get {
				if (instance.owner != this)
					instance = new Material(instance) { owner = this };
				return instance;
			}
			set {
				instance = value;
				instance.owner = this;
			}
		}

		/// <summary>
		/// Unity's isVisible means some camera sees the renderer; here it only means the object is
		/// active.
		/// </summary>
		public bool isVisible => gameObject.activeInHierarchy;
	}

	public class Material : Object {
		internal Renderer owner;
		readonly SortedDictionary<string, object> properties = new SortedDictionary<string, object>();
		public Shader shader;
		public Vector2 mainTextureOffset;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source) {
			shader = source.shader;
			mainTextureOffset = source.mainTextureOffset;
			properties = new SortedDictionary<string, object>(source.properties);
		}

		public void SetTexture(string name, Texture value) => properties[name] = value;
		public void SetVector(string name, Vector4 value) => properties[name] = value;
		public void SetFloat(string name, float value) => properties[name] = value;
		public void SetColor(string name, Color value) => properties[name] = value;
		/// <summary>
		/// An unset name throws here; Unity does not throw.
		/// </summary>
		public Texture GetTexture(string name) => (Texture)properties[name];
		public Vector4 GetVector(string name) => (Vector4)properties[name];
		public float GetFloat(string name) => (float)properties[name];
		public Color GetColor(string name) => (Color)properties[name];

		public override string ToString() =>
			shader.name + string.Concat(properties.Select(p => " " + p.Key + "=" + (p.Value is Texture t ? t.name ?? t.width + "x" + t.height : p.Value))) + " offset=" + mainTextureOffset;
	}

	public class Shader : Object {
		/// <summary>
		/// Any name gives a shader here; Unity gives null for one it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object {
		public int width, height;
	}

	public enum TextureFormat { RGBA32 = 4 }

	public enum TextureWrapMode { Repeat }

	public class Texture2D : Texture {
		readonly Color[] pixels;
		public TextureWrapMode wrapMode;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) {}

		public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);
		public Color GetPixel(int x, int y) => pixels[y * width + x];
		public void Apply() {}
	}

	public class RenderTexture : Texture {
		public RenderTexture(int width, int height, int depth) {
			this.width = width;
			this.height = height;
		}
	}

	public class Camera : Behaviour {
		public RenderTexture targetTexture;
		public float orthographicSize = 5f;

		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>
		/// Draws nothing into targetTexture, unlike Unity.
		/// </summary>
		public void Render() {}

		// A perspective ray of 60 degrees from top to bottom of the screen.
		public Ray ScreenPointToRay(Vector3 position) {
			float tan = System.MathF.Tan(System.MathF.PI / 6f);
			Vector3 direction = new Vector3((2f * position.x / Screen.width - 1f) * tan * Screen.width / Screen.height, (2f * position.y / Screen.height - 1f) * tan, 1f);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	public class Light : Behaviour {
		public float range = 10f;
	}

	public class Projector : Behaviour {
		public Material material;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Never stops here; in Unity isPlaying turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class Sprite : Object {}
}
