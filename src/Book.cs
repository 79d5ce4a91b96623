/*
 * Readable book interactable. Entering its trigger puts one instantiated copy of itemBook into the
 * inventory, and each interaction restarts reading at the first page. While ShowDiscription is
 * set, Update turns pages with Z/X or joystick buttons 4/5, and OnGUI draws the current page
 * texture horizontally centred at the top of the screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class Book : Interactable {
	
	public List<Texture2D> Pages;
	public int CurrentPage;
	public Inventory invetory;
	public GameObject itemBook;
	public float Scale = 1;
	GameObject bookItem;
	
	public override bool OnTriggerInteraction(GameObject InventoryItem){
		base.OnTriggerInteraction(InventoryItem);
		// Each new interaction opens at page 0, and later page turns are clamped to
		// 0..Pages.Count-1.
		CurrentPage = 0;
		return true;
	}
	
	protected override void OnTriggerEnter(Collider Other){
		base.OnTriggerEnter (Other);
		// The inventory gets one copy of the book, however often the volume is entered.
		if(!bookItem){
			bookItem = GameObject.Instantiate(itemBook);
			invetory.AddItem(bookItem);
		}
	}
	
	protected override void OnTriggerExit(Collider Other){
		base.OnTriggerExit (Other);
	}
	
	protected override void OnTriggerStay(Collider Other){
		base.OnTriggerStay (Other);
	}
	
	void OnGUI(){
		if(ShowDiscription){
			float aspect = Screen.width / (float)Screen.height;
			float PageWidth = Pages[CurrentPage].width * Scale;
			float PageHeight = Pages[CurrentPage].height * Scale;
			float CenterX = Screen.width * 0.5f;
			float CenterY = Screen.height * 0.5f;
			// Centres the page: a 400px-wide page at Scale 1 on a 1920px screen starts at 960 -
			// 200 = 760.
			float X = CenterX - PageWidth * 0.5f;
			int Y = 0;
			Rect Dimensions = new Rect(X, Y, PageWidth, PageHeight);
			GUI.Box(Dimensions, Pages[CurrentPage]);
		}
	}
	
	void Update(){
		if(ShowDiscription){
			if(Input.GetKeyDown(KeyCode.Joystick1Button4) || Input.GetKeyDown(KeyCode.Z)){
				// Decrementing and then clamping keeps the index in range. On page 0,
				// --CurrentPage gives -1 and Clamp returns 0. Pages must hold at least one texture
				// while the book is shown.
				CurrentPage = Mathf.Clamp(--CurrentPage, 0, Pages.Count - 1);
			}
			if(Input.GetKeyDown(KeyCode.Joystick1Button5) || Input.GetKeyDown(KeyCode.X)){
				CurrentPage = Mathf.Clamp(++CurrentPage, 0, Pages.Count - 1);
			}
			if(Input.GetKeyDown(KeyCode.Joystick1Button1) || Input.GetKeyDown(KeyCode.C)){
				// C or joystick button 1 hides the book, which stops both page turning here and
				// drawing in OnGUI.
				ShowDiscription = false;
			}
		}
	}
}
