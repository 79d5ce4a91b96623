/*
 * Tracks an orthographic camera's square ground footprint. Each frame it moves and scales
 * m_clearBlock to sit below the camera and records the x/z corners that SnowSystemManager reads.
 * Clear shows the block for a single manual render of the camera.
 */
using UnityEngine;

public class SnowCamera : MonoBehaviour {
	public GameObject m_clearBlock = null;
	public GameObject m_topLeft_debug;
	public GameObject m_bottomRight_debug;
	
	private Camera m_camera = null;
	
	private Vector2 m_topLeft;
	private Vector2 m_bottomRight;
	
	// Use this for initialization
	void Start () {
		m_camera = GetComponent<Camera>();
		
		// The block stays hidden except during the one render inside Clear.
		m_clearBlock.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 cameraPosition = m_camera.transform.position;
		float   orthgraphicSize = m_camera.orthographicSize;
		
		// Drops the block orthographicSize below the camera and scales it to twice that size on
		// every axis.
		cameraPosition.y -= orthgraphicSize;
		
		m_clearBlock.transform.position = cameraPosition;
		
		m_clearBlock.transform.localScale = new Vector3(orthgraphicSize*2,orthgraphicSize*2,orthgraphicSize*2);
		
		// Corners are in x/z. With the camera at x=5, z=3 and size 2, topLeft is (7,5) and
		// bottomRight is (3,1).
		m_topLeft = new Vector2(cameraPosition.x+orthgraphicSize,cameraPosition.z+orthgraphicSize);
		m_bottomRight = new Vector2(cameraPosition.x-orthgraphicSize,cameraPosition.z-orthgraphicSize);
		
		
		//DEBUG
		Vector3 topLeft_debug = new Vector3(m_topLeft.x,1.0f,m_topLeft.y);
		Vector3 bottomRight_debug = new Vector3(m_bottomRight.x,1.0f,m_bottomRight.y);
		
		m_topLeft_debug.transform.position = topLeft_debug;
		m_bottomRight_debug.transform.position = bottomRight_debug;
	}
	
	public Vector2 GetTopLeft(){
		return m_topLeft;
	}
	
	public Vector2 GetBottomRight(){
		return m_bottomRight;
	}
	
	public void Clear(){
		// Activate, render, then deactivate, so the block appears only in this single frame's
		// target texture.
		m_clearBlock.SetActive(true);
		m_camera.Render();
		m_clearBlock.SetActive(false);
	}
}
