using UnityEngine;

public class FollowCameraScript : MonoBehaviour {
	public GameObject Target;
	public Vector3 FollowPosition = new Vector3(0.0f, 1.0f, -2.0f);
	// Use this for initialization
	void Start () {
		// Start places the camera at the full offset; afterwards only x follows, so y and z stay
		// fixed.
		gameObject.transform.position = Target.transform.position + FollowPosition;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = gameObject.transform.position;
		pos.x = Target.transform.position.x;
		gameObject.transform.position = pos;
		// LookAt runs after the x update so the view aims at the target's current position every
		// frame.
		gameObject.transform.LookAt(Target.transform);
	}
}
