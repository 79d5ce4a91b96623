/*
 * A switch interactable that uses the base class's trigger handling to join and leave the world's
 * list.
 */
using UnityEngine;

public class InteractableSwitch : Interactable {

	/// <summary>
	/// This does not call the base method, so it only logs. Returning true stops any later
	/// interactable from being asked.
	/// </summary>
	public override bool OnTriggerInteraction(GameObject InventoryItem)
	{
		Debug.Log("Switch Interaction triggered.");
		return true;
	}
	
	protected override void OnTriggerEnter(Collider Other)
	{
		base.OnTriggerEnter(Other);
	}
	
	protected override void OnTriggerExit(Collider Other)
	{
		base.OnTriggerExit(Other);
	}
	
	protected override void OnTriggerStay(Collider Other)
	{
		base.OnTriggerStay(Other);
	}
}
