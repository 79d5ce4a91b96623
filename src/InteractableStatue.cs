/*
 * A statue interactable. Its trigger handlers only call the base class, which adds it to the
 * world's list and removes it again.
 */
using UnityEngine;


public class InteractableStatue : Interactable {
	
	
	
	/// <summary>
	/// This skips the base method, so no description or sound starts. It returns true, which ends
	/// the world's search at this object.
	/// </summary>
	public override bool OnTriggerInteraction(GameObject InventoryItem)
	{
		Debug.Log("Statue Interaction triggered.");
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
