/*
 * Statue interactable that passes every trigger callback and each interaction to the Interactable
 * base, then always reports the interaction as handled.
 */
using UnityEngine;

public class AngerStatue : Interactable {
		
	public override bool OnTriggerInteraction(GameObject InventoryItem){
		base.OnTriggerInteraction(InventoryItem);
		return true;
	}
	
	protected override void OnTriggerEnter(Collider Other){
		base.OnTriggerEnter (Other);
	}
	
	protected override void OnTriggerExit(Collider Other){
		base.OnTriggerExit (Other);
	}
	
	protected override void OnTriggerStay(Collider Other){
		base.OnTriggerStay (Other);
	}
}
