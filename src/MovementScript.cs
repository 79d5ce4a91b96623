/*
 * Pushes the body sideways from the horizontal axis, jumps on a gamepad button when grounded, and
 * drops snow decals while there is input. A jump sets the airborne state, and only then is a
 * downward ray cast each frame to detect landing.
 */
using UnityEngine;

public class MovementScript : MonoBehaviour {
	
	private Rigidbody Rigidbody;
	private CapsuleCollider Collider;
	private bool IsInAir = false;
	
	public float MovementScalar = 8.0f;
	public float JumpScalar = 100.0f;
	
	public GameObject decal_snow;
	
	
	int currentFrameDelay = 0;
	int frameDelayMax = 3;
	// Use this for initialization
	void Start () {
		Rigidbody = gameObject.GetComponent<Rigidbody>();
		Collider = gameObject.GetComponent<CapsuleCollider>();
	}
	
	// Update is called once per frame
	void Update () {
		
		RaycastHit OutHit;
		
		if(IsInAir)
		{
			if(Physics.Raycast(gameObject.transform.position, Vector3.down, out OutHit))
			{
				Debug.DrawLine(gameObject.transform.position, OutHit.point);
				// Counts as landed when the hit is within half the capsule height of the centre:
				// with height 2, a hit 0.9 away ends the airborne state.
				if(OutHit.distance - Collider.height*0.5f <= 0.0f)
				{
					IsInAir = false;
					Debug.Log ("IsInAir: "+IsInAir);
				}
			}
		}
		
		float horzAxis = Input.GetAxis("Horizontal");
		
		++currentFrameDelay;
		
		// The counter passes frameDelayMax every fourth frame, so while input is held a decal
		// spawns at most once per four frames.
		if (Mathf.Abs(horzAxis) > 0.0001f && currentFrameDelay > frameDelayMax)
		{
			currentFrameDelay = 0;
			//instantiate snow decal here
			var snowDecal = Instantiate(decal_snow, transform.position,decal_snow.transform.rotation);
			snowDecal.GetComponent<DecalDestroy>().MasterHack = false;
			snowDecal.transform.rotation = decal_snow.transform.rotation;
			snowDecal.transform.localScale = decal_snow.transform.localScale;
			
		}
		Rigidbody.AddForce(Vector3.right * MovementScalar * horzAxis);
		
		if(!IsInAir && Input.GetKeyDown(KeyCode.Joystick1Button0))
		{
			Rigidbody.AddForce(Vector3.up * JumpScalar);
			IsInAir = true;
			Debug.Log ("IsInAir: "+IsInAir);
		}
	}
}
