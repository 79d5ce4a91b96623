/*
 * Keeps the interactables whose trigger volumes are currently entered, and offers a player
 * interaction to them in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldSystem : MonoBehaviour {
	
	public GameObject Player;
	public List<Interactable> InteractionRegistry;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void RegisterInteractable(Interactable Object)
	{
		// The Contains checks keep each entry unique: a second enter adds nothing, and a single
		// exit removes the entry.
		if(!InteractionRegistry.Contains(Object))
		{
			InteractionRegistry.Add(Object);
		}
	}
	public void UnregisterInteractable(Interactable Object)
	{
		if(InteractionRegistry.Contains(Object))
		{
			InteractionRegistry.Remove(Object);
		}
	}
	
	public bool UserTriggeredInteraction(GameObject InventoryItem)
	{
		bool bHandled = false;
		foreach(Interactable Object in InteractionRegistry)
		{
			// Stops at the first interactable that returns true. An empty list returns false.
			bHandled = Object.OnTriggerInteraction(InventoryItem);
			if(bHandled)
				break;
		}
		return bHandled;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
