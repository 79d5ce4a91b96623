using UnityEngine;

public class DeformableSnow : MonoBehaviour {
	
	/// <summary>
	/// Resolution and texture fields are declared but Start only resolves the manager script.
	/// </summary>
	private const int m_textureResolution = 128;
	
	
	public GameObject m_snowSystemManager = null;
	
	private Texture2D m_instanceTexture = null;
	private Material  m_materialInstance = null;
	
	
	private SnowSystemManager m_snowSystemManagerScript = null;
	
	// Use this for initialization
	void Start () {
		m_snowSystemManagerScript = m_snowSystemManager.GetComponent<SnowSystemManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
