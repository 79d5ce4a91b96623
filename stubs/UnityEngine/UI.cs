// Stand-in for the Unity engine: the UI components that the scripts set.
namespace UnityEngine.UI {
	public class Image : MonoBehaviour {
		public Sprite sprite;
	}

	public class CanvasScaler : MonoBehaviour {
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }

		public ScaleMode uiScaleMode;
	}
}
