/*
 * Splits the session evenly among the objects tagged Shrine. At the end of each share it eases off
 * the next shrine's light, if that light is lit and not already easing off.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
public class WhiteoutTimingSystem : MonoBehaviour {
	//the entire session is 4.5 minutes for now.
	public float SessionTimeSeconds = 270.0f;
	List<GameObject> Shrines;
	float ElapsedTime;
	float TimePerShrine;
	int Index;
	bool IsRunning = true;
	// Use this for initialization
	void Start () {
		Shrines = GameObject.FindGameObjectsWithTag("Shrine").ToList<GameObject>();
		Debug.Log("Found: "+Shrines.Count + " shrines.");
		// 270 s over 6 shrines gives 45 s each. With no shrines, the float division gives
		// infinity, so no interval ever ends.
		TimePerShrine = SessionTimeSeconds / Shrines.Count;
	}
	
	// Update is called once per frame
	void Update () {
		if(IsRunning)
		{
			ElapsedTime += Time.smoothDeltaTime;
			if(ElapsedTime > TimePerShrine)
			{
				ElapsedTime = 0 ;
				if(Index < Shrines.Count)
				{
					// Index is advanced here, so the log below shows a 1-based shrine number.
					// After the last shrine, one more interval passes before the timer stops.
					GameObject s = Shrines[Index++];
					LightFlickerScript flick = s.GetComponentInChildren<LightFlickerScript>();
				
					if(flick.IsAlight && !flick.IsEasingOff)
					{
						Debug.Log("Easing off shrine "+Index);
						flick.EaseOff(3);
					}
				}
				else
				{
					IsRunning = false;
				}
			}
		}		
	}
}
