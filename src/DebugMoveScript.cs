using UnityEngine;

public class DebugMoveScript : MonoBehaviour {
	//debug
	public GameObject decal_snow;
	
	int currentFrameDelay = 0;
	private float Speed = 0.3f;
	/// <summary>
	/// A decal is emitted at most every third moving frame, since the counter must exceed 2.
	/// </summary>
	private int frameDelayMax = 2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		bool bMoved = false;
		//__LEFT__//
		bool left  = 	Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A);
		//__RIGHT__//
		bool right = 	Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D);
		//__UP__//
		bool up    = 	Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W);
		//__DOWN__//
		bool down  = 	Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S);
		
		//__Move  to left__//
		if(left){
			bMoved = true;
			// Translate works in local space, so movement follows the object's own axes.
			transform.Translate(new Vector3(Time.smoothDeltaTime * -Speed,0.0f,0.0f));
		}
		//__Move to right__//
		if(right){
			bMoved = true;
			transform.Translate(new Vector3(Time.smoothDeltaTime * Speed,0.0f,0.0f));
		}
		//__Move to top__//
		if(up){
			bMoved = true;
			transform.Translate(new Vector3(0.0f,0.0f,Time.smoothDeltaTime * Speed));
		}
		//__Move to bottom__//
		if(down){
			bMoved = true;
			transform.Translate(new Vector3(0.0f,0.0f,Time.smoothDeltaTime * -Speed));
		}
		
		//debug emit
		currentFrameDelay++;
		if(bMoved && currentFrameDelay > frameDelayMax){
			currentFrameDelay = 0;
			GameObject go = Instantiate(decal_snow, this.transform.position, decal_snow.transform.rotation);
			// Copies must have MasterHack cleared or DecalDestroy never expires them; the prefab
			// keeps it true and persists.
			go.GetComponent<DecalDestroy>().MasterHack = false;
			go.transform.rotation = decal_snow.transform.rotation;//dirty hack
			go.transform.localScale = decal_snow.transform.localScale;//dirty hack
		}
	}
}
