using UnityEngine;

public class CloudAnim : MonoBehaviour {
	public GameObject Clouds;
	Material CloudLayerMaterial;

	// Use this for initialization
	void Start () {
		CloudLayerMaterial = Clouds.GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The offset is derived from elapsed time, so it stays in step regardless of frame rate.
		float offset = Time.time * 2.0f;
		CloudLayerMaterial.mainTextureOffset = new Vector2(offset, 0);
	}
}
