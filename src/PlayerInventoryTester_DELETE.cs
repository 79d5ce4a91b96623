/*
 * Drives an Inventory from the keyboard. Q, W and E add a new copy of a prefab item, O and P move
 * the selection, and D deletes the selected item.
 */
using UnityEngine;

public class PlayerInventoryTester_DELETE : MonoBehaviour {
	public Inventory inventory;
	public GameObject itemFlower;
	public GameObject itemKnife;
	public GameObject itemBranch;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//not using the mouse input right now
		if (Input.GetKeyDown (KeyCode.Q)) {
			// Because the keys are tested in an else-if chain, only one key acts per frame, and
			// another key pressed down in that same frame is ignored.
			Debug.Log ("Adding Flower");
			inventory.AddItem(Instantiate(itemFlower));
		}
		else if (Input.GetKeyDown (KeyCode.W)) {
			Debug.Log ("Adding Knife");
			inventory.AddItem(Instantiate(itemKnife));
		}
		else if (Input.GetKeyDown (KeyCode.E)) {
			Debug.Log ("Adding Branch");
			inventory.AddItem(Instantiate(itemBranch));
		}
		else if (Input.GetKeyDown (KeyCode.O)) {
			Debug.Log ("Prev");
			inventory.SelectPrev();
		}
		else if (Input.GetKeyDown (KeyCode.P)) {
			Debug.Log ("Next");
			inventory.SelectNext();
		}
		else if (Input.GetKeyDown (KeyCode.D)) {
			Debug.Log ("Delete");
			inventory.DeleteSelected();
		}
	}
}
