/*
 * On start, sets this object's CanvasScaler to scale the UI with screen size; the object needs a
 * CanvasScaler.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasHandler : MonoBehaviour {

	CanvasScaler scaler;
	
	// Use this for initialization
	void Start () {
		scaler = gameObject.GetComponent<CanvasScaler>();
		scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
	}
}
