/*
 * Each frame the grass is visible, passes the position and sphere-collider radius of the object
 * named PLAYER_CUBE to the grass shader as the _PressurePoint colour, packed as (x, y, z, radius).
 */
using UnityEngine;

public class GrassCollision : MonoBehaviour { 

	private Renderer rend;
	private GameObject cube;
	private SphereCollider collider;
	private bool isVisible;
	
	private int FrameCount = 0;
	private int FrameDelay = 1;
	
	// Use this for initialization
	void Start () {
	    rend = GetComponent<Renderer>();
	    rend.material.shader = Shader.Find("Custom/GrassShader");
		cube = GameObject.Find("PLAYER_CUBE");
		collider = cube.GetComponent<SphereCollider>();
	}

	// Update is called once per frame
	void Update () {
		// While the renderer is off screen, the material is not updated.
		if(!rend.isVisible){
			return;
		}
		Color myColor = new Color( cube.transform.position.x, cube.transform.position.y, cube.transform.position.z, collider.radius );
		rend.material.SetColor("_PressurePoint", myColor);
	}
}
