/*
 * Scrolls this object's material texture horizontally each frame by 0.1 times the smoothed frame
 * time.
 */
using UnityEngine;

public class CloudPanning : MonoBehaviour {
	private Renderer m_rend;
	
	void Start () {
		m_rend = this.GetComponent<Renderer>();
	}
	
	void Update(){
	        // Slide the texture:
	        var offset = 0.1f * Time.smoothDeltaTime;
	        m_rend.material.mainTextureOffset += new Vector2(offset, 0);
	}
}
