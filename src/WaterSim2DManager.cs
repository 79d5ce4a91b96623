/*
 * Collects the WaterSim2D scripts on the listed objects and holds the grid settings those scripts
 * read during setup. Each frame it casts a straight-down ray from the object named PLAYER_CUBE
 * into every sim.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterSim2DManager : MonoBehaviour{
	
	#region Public Class Variables
	public List<GameObject> WaterSimGameObjects;
	
	public int WaterSimWidth = 64;
    public int WaterSimHeight = 64;
    public float WaterDamping = 0.98f;
    public int StepSpeed = 2;
   
    #endregion
    
    #region Class Variables
    List<WaterSim2D> WaterSimScripts = new List<WaterSim2D>();
    GameObject cube;
    #endregion

    void Init()
    {

    }

    void Start()
    {
		for(int i=0; i<WaterSimGameObjects.Count; i++)
		{
			WaterSim2D script = WaterSimGameObjects[i].GetComponent<WaterSim2D>();
			// Objects without a WaterSim2D are skipped.
			if(!script)
				continue;
			
			WaterSimScripts.Add(script);
		}
		cube = GameObject.Find("PLAYER_CUBE");
    }
    
    void Update()
    {
        Ray ray = new Ray(cube.transform.position, new Vector3(0.0f, -1.0f, 0.0f));
       
        // Each sim reacts only when the ray hits its own collider within 100 units, so one ray can
        // be shared by all of them.
        for (int i = 0; i < WaterSimScripts.Count; i++)
            WaterSimScripts[i].FireRay(ray);
    }
}
