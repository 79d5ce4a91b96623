/*
 * Runs a damped ripple simulation on a grid of floats and shows it as normal, height and optional
 * caustic light textures. Grid settings come from a WaterSim2DManager on an object named
 * WaterSimulationManager; until one is found, FixedUpdate keeps retrying setup and nothing else
 * runs. FireRay, called on a click here or by the manager, pokes one cell and restarts the
 * iteration count. FixedUpdate then advances the wave every few physics ticks until the pulse has
 * decayed, rebuilding the textures after each step, while Update cycles caustic frames on a child
 * projector.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterSim2D : MonoBehaviour {
	
	//water sim related local variables
    int ENABLE_BLUR=0;
    int Sim_W = 64;
    int Sim_H = 64;
    float damping = 0.99f;
    int FrameDelay = 2;
    float strength = 100.0f;
    float DampKillThreshold = 0.01f;
    
    //for caustics light map
    public List<Texture2D> CausticTextureFrames;
    
    //stored variables for sim iteration
    int FrameCount = 0;
    int CurrentIteration = 0;
    
    //displacement point locations
    bool PointActive = false;
    /// <summary>
    /// Number of steps after a poke before the pulse counts as decayed; set from damping and the
    /// threshold during setup.
    /// </summary>
    int NumberOfIterationsBeforeMin = -1;
    Vector2 Point;
    
    //render target
    Renderer rend;

    /// <summary>
    /// Two height grids indexed row * Sim_W + column. BufLastFrame holds the newest heights and
    /// BufThisFrame the ones before; each step overwrites the latter and then swaps the two.
    /// </summary>
    float[] BufLastFrame;
    float[] BufThisFrame;
    
    Color[] NormalMapConverted;
    Texture2D NormalMap;
    Texture2D HeightMap;
    
		
    bool init = false;
    
    
    //light map
    public bool CausticProjection = true;
    Texture2D LightMap;
    Projector LinkedProjector;
    Color[] LightingData;
    Color[] HeightMapData;
    
    
    //caustics projection
    int CausticIndex = 0;
	
    public void FireRay(Ray ray)
    {
        RaycastHit hit;

        //Use the ray to play when and where it hit the ground
        if (Physics.Raycast(ray, out hit, 100))
        {
            //if the mouse is over the water plane
            if (hit.collider == GetComponent<Collider>())
            {
                // textureCoord needs a MeshCollider; other collider types give zero here. A
                // coordinate of exactly 1 is kept on the last cell of its row or column.
                Point = hit.textureCoord;
                Point.x = Mathf.Min(Point.x * Sim_W, Sim_W - 1);
                Point.y = Mathf.Min(Point.y * Sim_H, Sim_H - 1);

                // Row-major cell index: Point (32, 10) on a 64-wide grid gives 10 * 64 + 32 = 672.
                int Per = (int)Point.y * Sim_W + (int)Point.x;
                // The poke goes into the older grid, so the next step sets this cell to half its
                // neighbours' sum minus strength, which starts the ring.
                BufThisFrame[Per] = strength;
                // Resetting the count keeps the sim stepping for a full decay period after every
                // poke.
                CurrentIteration = 0;
                PointActive = true;
            }
        }
    }
    
    void Start()
    {
        // Turns the threshold into a fraction of the poke height: 0.01 / 100 = 0.0001. Start runs
        // once, so this division is not repeated when setup is retried.
        DampKillThreshold /= strength;
        rend = GetComponent<Renderer>();
        LinkedProjector = transform.GetComponentInChildren<Projector>();
        Initlisation();
    }
    
    void Initlisation()
    {
        GameObject managerObject = GameObject.Find("WaterSimulationManager");
        WaterSim2DManager manager = managerObject ? managerObject.GetComponent<WaterSim2DManager>() : null;
        
        // Without the manager, setup stops here and init stays false, so FixedUpdate calls this
        // again on the next tick.
        if (!manager)
            return;
        
        Sim_W = manager.WaterSimWidth;
        Sim_H = manager.WaterSimHeight;
        damping = manager.WaterDamping;
        FrameDelay = manager.StepSpeed;
		
        int Array_Length = Sim_W * Sim_H;
        
        NormalMap = new Texture2D(Sim_W, Sim_H, TextureFormat.RGBA32, false);
        
        HeightMap = new Texture2D(Sim_W, Sim_H, TextureFormat.RGBA32, false);
        HeightMapData = new Color[Array_Length];
        
        if(CausticProjection)
        {
	        LightMap = new Texture2D(Sim_W, Sim_H, TextureFormat.RGBA32, true);
	        LightMap.wrapMode = TextureWrapMode.Repeat;
	        LightingData = new Color[Array_Length];
	    }

        BufLastFrame = new float[Array_Length];
        BufThisFrame = new float[Array_Length];
        NormalMapConverted = new Color[Array_Length];

        if (!NormalMap)
            return;
		
        Material mat = rend.material;
        mat.SetTexture("_NormalMap", NormalMap);
		mat.SetTexture("_HeightMap", HeightMap);
        rend.material = new Material(mat);
        
        // The number of steps for a peak to fall below the threshold when it is multiplied by
        // damping at each step: log base 0.98 of 0.0001 is about 455.9, giving 455. Starting
        // CurrentIteration at that value keeps the grid idle until the first poke.
        CurrentIteration = NumberOfIterationsBeforeMin = (int)Mathf.Log(DampKillThreshold, damping);

        //Default water surface
        Color DefualtSufaceNormal = new Color(0.5019608f, 0.5019608f, 1.0f);
        for (int i = 0; i < Array_Length; i++)
            NormalMapConverted[i] = DefualtSufaceNormal;

        if(CausticProjection)
        {
            //default light color
            for (int i = 0; i < Array_Length; i++)
                LightingData[i] = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        }
        
        NormalMapConverted = Util.HeightToNormal(BufLastFrame, Sim_W, Sim_H);
        NormalMap.SetPixels(NormalMapConverted);
        NormalMap.Apply();
        
        HeightMap.SetPixels(HeightMapData);
		HeightMap.Apply();
		
        if(CausticProjection && LinkedProjector)
        {
	        LightMap.SetPixels(LightingData);
	        LightMap.Apply();
	        Material pMat = LinkedProjector.material;
	        pMat.SetTexture("_ShadowTex", LightMap);
	        pMat.SetTexture("_CausticTex", CausticTextureFrames[0]);
	        LinkedProjector.material = new Material(pMat);
	    }
		init = true;
    }
    
    void Update()
    {
        // A click is read here, as the button-down lasts one rendered frame and a frame may
        // have no physics tick.
        if (init && Input.GetMouseButtonDown(0))
        {
            FireRay(Camera.main.ScreenPointToRay(Input.mousePosition));
        }
        
        // Cycles the caustic frames one per rendered frame, through all the list holds, when
        // there is a projector child.
        if (!LinkedProjector)
            return;
        LinkedProjector.material.SetTexture("_CausticTex", CausticTextureFrames[CausticIndex]);
        CausticIndex++;
        if (CausticIndex >= CausticTextureFrames.Count)
            CausticIndex = 0;
    }
    
    void FixedUpdate()
    {
		if(!init)
		{
			Initlisation();
			return;
		}
		
        // Once the count reaches the decay limit, the poke is dropped and the grid stays frozen in
        // its last state until FireRay runs again.
        bool WaveAboveMin = (CurrentIteration < NumberOfIterationsBeforeMin);
        if (PointActive && !WaveAboveMin)
        {
            PointActive = false;
        }

        // FrameCount rises only on ticks that do not step, so with FrameDelay 2 a live wave
        // advances every fourth tick. While the grid is idle the count keeps growing, so the first
        // tick after a poke steps at once.
        if (FrameCount > FrameDelay)
        {
            if (WaveAboveMin && PointActive)
            {
                ++CurrentIteration;

                int i, j, u, d, l, r, u_down;
                // Border rows and columns are skipped so that every cell read has four neighbours;
                // border cells change only through damping.
                for (j = 1; j < Sim_H - 1; j++)
                {
                    for (i = 1; i < Sim_W - 1; i++)
                    {
                        u = j * Sim_W + i;
                        l = j * Sim_W + (i - 1);
                        r = j * Sim_W + (i + 1);
                        u_down = (j + 1) * Sim_W + i;
                        d = (j - 1) * Sim_W + i;
                        // Two-buffer wave rule: half the sum of the four newest neighbours minus
                        // the cell's value from the step before. For example, neighbours 0, 0, 0
                        // and 10 with a previous value of 2 give 5 - 2 = 3.
                        BufThisFrame[u] = ((BufLastFrame[l] + BufLastFrame[r] + BufLastFrame[u_down] + BufLastFrame[d]) / 2.0f) - BufThisFrame[u];
                    }
                }

                // Damping each cell by 0.98 per step brings a peak of 100 below 0.01 by the decay
                // limit.
                for (i = 0; i < BufThisFrame.Length; i++)
                    BufThisFrame[i] = BufThisFrame[i] * damping;

                // After the swap, BufLastFrame is the grid just computed and BufThisFrame the
                // previous one, which the next step reads and then overwrites.
                float[] temp = BufLastFrame;
                BufLastFrame = BufThisFrame;
                BufThisFrame = temp;

                // pUse is the same array as BufLastFrame, so the blur (off while ENABLE_BLUR is 0)
                // would also change the state the next step reads.
                float[] pUse = BufLastFrame;
                
                if (ENABLE_BLUR == 1)
                {
                    for (j = 1; j < Sim_H - 1; j++)
                    {
                        for (i = 1; i < Sim_W - 1; i++)
                        {
                            u = j * Sim_W + i;
                            l = j * Sim_W + (i - 1);
                            r = j * Sim_W + (i + 1);
                            u_down = (j + 1) * Sim_W + i;
                            d = (j - 1) * Sim_W + i;
                            pUse[u] = (BufLastFrame[l] + BufLastFrame[r] + BufLastFrame[u_down] + BufLastFrame[d] + BufLastFrame[u]) / 5.0f;
                        }
                    }
                }
                
                //Convert the new height map into a normal map
                NormalMapConverted = Util.HeightToNormal(pUse, Sim_W, Sim_H);
                NormalMap.SetPixels(NormalMapConverted);
                NormalMap.Apply();
                FrameCount = 0;
                
                if(CausticProjection)
                {
                    // The light map and the height map both take the raw heights as grey values in
                    // all four channels.
                    for (i=0; i<LightingData.Length;i++)
                    {
                        float fVal = BufLastFrame[i];    
                        LightingData[i] = new Color(fVal,fVal,fVal,fVal);
                    }
	                LightMap.SetPixels(LightingData);
					LightMap.Apply();
	            }
	            
	            for (i=0; i<HeightMapData.Length;i++)
	            {
	                float fVal = BufLastFrame[i];    
	                HeightMapData[i] = new Color(fVal,fVal,fVal,fVal);
	            }
	            HeightMap.SetPixels(HeightMapData);
                HeightMap.Apply();
                return;
            }
        }
        FrameCount++;
    }
}
