/*
 * Flickers this object's Light by setting its range from sin·cos of accumulated time at rate
 * Omega, which is re-rolled between 1 and 4 every Frequency seconds. Omega starts at 0, so the
 * range holds at 2 until the first re-roll.
 */
using UnityEngine;

public class LightFlickerScript : MonoBehaviour {

	private Light FlickeringLight;
	private float Accumulator;
	private float OmegaAccumulator;
	private float Omega;
	public float Frequency = 1.5f;
	
	public bool IsAlight
	{
		get;
		private set;
	}
	public bool IsEasingOff
	{
		get;
		private set;
	}
	
	// Use this for initialization
	void Start () {
		 FlickeringLight = gameObject.GetComponent<Light>();
		 IsAlight = true;
		 IsEasingOff = false;
	}
	
	// Update is called once per frame
	void Update () {
		if( IsAlight )
		{
			if ( !IsEasingOff )
			{
				if ( OmegaAccumulator >= Frequency )
				{
					Omega = Random.Range(1.0f, 4.0f);
					OmegaAccumulator = 0.0f;
				}
				OmegaAccumulator += Time.smoothDeltaTime;	
				Accumulator += Time.smoothDeltaTime;
				// sin·cos equals sin(2θ)/2, so the range swings between 1.5 and 2.5.
				FlickeringLight.range = ( Mathf.Sin(Accumulator * Omega) * Mathf.Cos(Accumulator * Omega) ) + 2.0f;
			}
			else
			{
				// The check runs before the subtraction, so the range ends slightly below zero
				// when IsAlight becomes false and updates stop.
				IsAlight = FlickeringLight.range >= 0.0f;
				IsEasingOff = IsAlight;
				FlickeringLight.range -= Time.smoothDeltaTime;
			}
		}	
	}
	
	public void EaseOff(float Seconds)
	{
		IsEasingOff = true;
	}
}
