using UnityEngine;

/// <summary>
/// While Y is held, scales the object every frame by a factor that itself keeps growing, so growth
/// speeds up over time.
/// </summary>
public class expand : MonoBehaviour {
	
	float mod = 1.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Y))
		{
					
			mod += Time.smoothDeltaTime * 0.1f;
			Vector3 scale = transform.localScale;
			scale = new Vector3(scale.x*mod, scale.y*mod, scale.z*mod);
			transform.localScale = scale;
		}
	}
}
