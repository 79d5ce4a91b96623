/*
 * Turns the gamepad's button 2 or Space into an interaction request to the world, which asks the
 * registered interactables in turn.
 */
using UnityEngine;

public class PlayerInteraction : MonoBehaviour {
	
	public WorldSystem World;
	
	// Use this for initialization
	void Start () {
		if (World == null)
			World = FindObjectOfType(typeof(WorldSystem)) as WorldSystem;
	}
	
	// Update is called once per frame
	void Update () {
		
		bool bTriggerInteraction = Input.GetKeyDown(KeyCode.Joystick1Button2) || Input.GetKeyDown(KeyCode.Space);
		if(bTriggerInteraction)
		{
			Debug.Log("Interaction triggered\n");
			if(World)
			{
				// The player's own object is passed as the item argument.
				if(World.UserTriggeredInteraction(gameObject))
				{
					Debug.Log("Interaction processed\n");
				}
			}
		}
	}
}
