/*
 * Points the layer-0 snow camera at a render texture. Each frame it passes that texture, the
 * camera's footprint corners and the texture size to the material of every object tagged
 * SnowLinked_Layer0. ResetSnow forwards to SnowCamera.Clear.
 */
using UnityEngine;

public class SnowSystemManager : MonoBehaviour {
	public RenderTexture SnowObjectsRTLayer0;
	public Camera SnowObjectsCameraLayer0;
	
	private GameObject[] SnowObjectsLayer0;
	private SnowCamera SnowCameraScriptLayer0;
	
	// Use this for initialization
	void Start () {
		// Tagged objects are collected once at start, so objects tagged later are not updated.
		SnowObjectsLayer0 = GameObject.FindGameObjectsWithTag("SnowLinked_Layer0");
		
		// The camera then renders into SnowObjectsRTLayer0 instead of the screen.
		SnowObjectsCameraLayer0.targetTexture = SnowObjectsRTLayer0;
		
		SnowCameraScriptLayer0 = SnowObjectsCameraLayer0.GetComponent<SnowCamera>();
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 topLeft = SnowCameraScriptLayer0.GetTopLeft();
		Vector2 bottomRight = SnowCameraScriptLayer0.GetBottomRight();
		
		// Packs (topLeft.x, topLeft.z, bottomRight.x, bottomRight.z) as returned by SnowCamera.
		Vector4 snowData = new Vector4(topLeft.x, topLeft.y, bottomRight.x, bottomRight.y);
		
		for(int i=0;i<SnowObjectsLayer0.Length;++i){
			SnowObjectsLayer0[i].GetComponent<Renderer>().material.SetTexture("_SnowDeformation", SnowObjectsRTLayer0);
			
			SnowObjectsLayer0[i].GetComponent<Renderer>().material.SetVector("_SnowData", snowData);
			
			//just for the depth/height out of scale pass
			SnowObjectsLayer0[i].GetComponent<Renderer>().material.SetFloat("_SnowDataW", SnowObjectsRTLayer0.width);
			SnowObjectsLayer0[i].GetComponent<Renderer>().material.SetFloat("_SnowDataH", SnowObjectsRTLayer0.height);
		}
	}
	
	public void ResetSnow(){
		SnowCameraScriptLayer0.Clear();
	}
}
