using UnityEngine;

public class DecalDestroy : MonoBehaviour {
	
	/// <summary>
	/// Lifetime is in seconds of scaled time, since deltaTime is accumulated.
	/// </summary>
	public float lifetime = 50.0f;
	private float currentLife = 0.0f;
	public bool MasterHack = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// While MasterHack is true the object never ages or is destroyed.
		if(MasterHack){
			return;
		}
		
		currentLife += Time.deltaTime;
		if(currentLife > lifetime){
			Destroy(this.gameObject);
			Destroy(this);
		}
	}
}
