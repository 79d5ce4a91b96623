/*
 * Gives a slot its kind and the sprites for selected and unselected.
 */
using UnityEngine;

public enum ItemType {NONE=0,Flower,Knife,Branch,Book};

public class Item : MonoBehaviour{
	public ItemType type;
	public Sprite selectedSprite;
	public Sprite unselectedSprite;

}
