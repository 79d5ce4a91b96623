/*
 * Keeps collected items as UI slot objects in a list with one selected index, and lays them out as
 * a grid next to its own RectTransform. Every add, selection move and delete ends by calling
 * CreateLayout, which resizes the panel, places each slot and gives the selected slot its
 * highlighted sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour {
	RectTransform rect;
	float width;
	float height;

	List<GameObject> allSlots;
	int selectedSlot;

	public int rowCount;

	public float slotPaddingLeft;
	public float slotPaddingTop;

	public float slotSize;

	// Use this for initialization
	void Start () {
		selectedSlot = 0;
		allSlots = new List<GameObject> ();
		CreateLayout ();
	}

	/// <summary>
	/// Reads the kind from the Item on the selected slot. An empty list gives NONE.
	/// </summary>
	public ItemType CurrentSelection()
	{
		int count = allSlots.Count;
		if(count > 0)
		{
			GameObject itemGO = allSlots[selectedSlot];
			Item item = itemGO.GetComponent<Item>();
			return item.type;
		}
		return ItemType.NONE;
	}

	public void AddItem(GameObject genericItem){
		allSlots.Add (genericItem);
		CreateLayout ();
	}

	public void SelectNext()
	{
		int count = allSlots.Count;
		if(count > 1)
		{
			// Wraps past the end: with 3 slots, index 2 becomes 0. With one slot or none, the
			// selection does not move.
			selectedSlot = (++selectedSlot) % count;
			CreateLayout ();
		}
	}

	public void SelectPrev()
	{
		int count = allSlots.Count;
		if(count > 1)
		{
			selectedSlot--;
			if(selectedSlot < 0)
			{
				selectedSlot = count-1;
			}
			CreateLayout ();
		}
	}

	public void DeleteSelected()
	{
		int count = allSlots.Count;
		if(count > 0)
		{
			GameObject item = allSlots[selectedSlot];
			
			allSlots.RemoveAt(selectedSlot);
			
			DestroyObject(item);
			
			// After the removal, the same index points at the following item. The selection steps
			// back only when the last item was removed: with 3 items, index 2 becomes 1.
			if(selectedSlot > 0)
			{
				if(selectedSlot == (count-1))
					--selectedSlot;
			}
			
			CreateLayout ();
		}
		
	}

	private void CreateLayout(){
		int slotCount = allSlots.Count;
		// Rounds up, so a last, partly filled column is laid out too. rowCount must not be 0.
		int colCount = (slotCount + rowCount - 1) / rowCount;
		
		width = colCount * ( slotSize + 2*slotPaddingLeft);
		height = rowCount * (slotSize + 2*slotPaddingTop);

		rect = GetComponent<RectTransform> ();

		rect.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, width);
		rect.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, height);

		for (int i = 0; i < rowCount; ++i) {
			for(int j = 0; j < colCount; ++j)
			{
				// Slots fill row by row, colCount to a row. For example, 5 slots in 2 rows give
				// colCount 3, so row 0 holds slots 0–2 and row 1 holds 3–4 before the break.
				int iIndex = j + colCount*i;
				if(iIndex >= slotCount)
					break;
				GameObject newSlot = allSlots[iIndex];
				newSlot.name = "Slot" + iIndex;
				
				//compute x,y coord for row, produce slot there
				float x = slotPaddingLeft * (j+1) + slotSize * j;
				float y = -slotPaddingTop * (i+1) - slotSize*i;
				
				RectTransform slotRect = newSlot.GetComponent<RectTransform>();
				// Each slot is moved under the panel's parent and placed at an offset from the
				// panel's local position, with y going down one row at a time.
				slotRect.transform.SetParent(transform.parent);
				slotRect.localPosition = rect.localPosition + new Vector3(x,y); 
				
				slotRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, slotSize);
				slotRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, slotSize);
				
				slotRect.localScale = new Vector3(1,1);
				
				//change color when selected
				Item item = newSlot.GetComponent<Item>();
				UnityEngine.UI.Image image = newSlot.GetComponent<UnityEngine.UI.Image>();
				if(selectedSlot == iIndex)
				{
					image.sprite = item.selectedSprite;
				}
				else
				{
					image.sprite = item.unselectedSprite;
				}
			}
		}
	}
}
