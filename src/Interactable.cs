using UnityEngine;

/// <summary>
/// Base for objects the player can use while inside their trigger box: entering registers with the
/// WorldSystem, interacting shows Description and plays a sound, leaving hides it.
/// </summary>
public abstract class Interactable : MonoBehaviour {
	
	public WorldSystem World;
	public BoxCollider TriggerVolume;
	public GameObject InteractionSoundGO;
	public GameObject AmbientSoundGO;
	
	protected AudioSource InteractionSound;
	protected AudioSource AmbientSound;
	
	GUIStyle MyStyle;
	
	public string Description;
	protected bool ShowDiscription = false;
	// Use this for initialization
	void Start () {
		MyStyle = new GUIStyle();
		// Both sound objects must be assigned and carry an AudioSource, or Start throws.
		InteractionSound = InteractionSoundGO.GetComponent<AudioSource>();
		AmbientSound = AmbientSoundGO.GetComponent<AudioSource>();
		
		if (World == null)
			World = FindObjectOfType(typeof(WorldSystem)) as WorldSystem;
		
		TriggerVolume = gameObject.GetComponent<BoxCollider>();
		// Forced to trigger so the player passes through and the OnTrigger callbacks fire.
		TriggerVolume.isTrigger = true;
		
	}
	
	/// <summary>
	/// Fires for any collider entering, not just the player.
	/// </summary>
	protected virtual void OnTriggerEnter(Collider Other)
	{
		Debug.Log("Entered Volume "+Other.ToString());
		if(World)
		{
			World.RegisterInteractable(this);
		}
	}
	
	protected virtual void OnTriggerExit(Collider Other)
	{
		Debug.Log("Exited Volume "+Other.ToString());
		if(World)
		{
			World.UnregisterInteractable(this);
		}
		// Leaving hides the text, but the interaction sound keeps playing.
		ShowDiscription = false;
	}
	
	protected virtual void OnTriggerStay(Collider Other)
	{
		
	}
	
	/// <summary>
	/// Always reports handled, so the WorldSystem stops at the first registered object.
	/// </summary>
	public virtual bool OnTriggerInteraction(GameObject InventoryItem)
	{
		ShowDiscription = true;
		InteractionSound.enabled = true;
		if(!InteractionSound.isPlaying)
			InteractionSound.Play();
		return true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

void OnGUI()
	{
		
		if (ShowDiscription)
		{
			
			//basic text box bullshit
			
			//get needed mid-point for window
			int midPoint = Screen.width/2;
			
			//calculate size for a single glyph
			Vector2 size = MyStyle.CalcSize (new GUIContent ("A"));
			
			//calc width of entire array
			float width = size.x * Description.Length;
			
			//set the initial estimate of box width to be equal to the array width.
			float fWidth = width;
			
			//clamp the max 
			fWidth = Mathf.Min(fWidth, Screen.width);
			
			//calculate how many rows of glyphs are needed to contain the entire array
			int numLines = ((int)width / Screen.width);
			// Rounds the line count up: 1500 pixels of text on a 1280-wide screen needs 2 lines.
			if((int)width % Screen.width > 0)
				numLines += 1;
			
			
			//cap the height target just to 5 rows
			float maxHeight = 5 * size.y;
			
			
			//calculate preffered height of container
			float height = numLines * size.y;
			
			//clamp the final height
			height = Mathf.Min(height, maxHeight);
			
			//add a little padding so it doesnt look like total ass
			height = height + 6;
			
			// Centres the box horizontally; width is an estimate from the width of "A", not a
			// measurement of the real text.
			int posX = midPoint - (int)fWidth/2;
			int posY = 5;
			

			Rect rect = new Rect(posX, posY, fWidth, height);
			GUI.skin.box.wordWrap = true;
			GUI.Box (rect, Description);
		}
	}
}
