/*
 * Static height-map helpers. BlurHeightData fills a square array with Gaussian weights that sum to
 * 1, and HeightToNormal turns a w×h height grid into colours holding unit normals remapped to
 * 0..1.
 */
using UnityEngine;

class Util : MonoBehaviour{
	
	public static Color NormalHack = new Color(0.101960786f, 0.101960786f, 0.2f);
	
	public static float[] BlurHeightData(float[] BlurHeightData, int w, int h){
		
		//BLUR
		float BlurSigma = 1.0f; //1-12
		int BlurMapWidth = w;
		// This is the caller's array, so it is overwritten in place and returned. It must hold at
		// least w*w entries, since both loops run to w.
		var WeightArr = BlurHeightData;
        float r;
        // Centre at (w-1)/2: for w=5 the centre is cell 2, so the kernel is symmetric.
        var s = (BlurMapWidth - 1) / 2.0f;
        float sum = 0.0f;
        for (int x = 0; x < BlurMapWidth; x++){
            for (int y = 0; y < BlurMapWidth; y++){
                int ArrayIndex = (x * BlurMapWidth) + y;
                // 2D Gaussian of the distance from the centre cell. With sigma 1 the centre weighs
                // 1/(2π) ≈ 0.159 before normalising.
                r = Mathf.Exp(-0.5f * (Mathf.Pow((y - s) / BlurSigma, 2.0f) + Mathf.Pow((x - s) / BlurSigma, 2.0f)))
                         / (2.0f * Mathf.PI * BlurSigma * BlurSigma);
                WeightArr[ArrayIndex] = r;
                sum += r;
            }
        }
		
        for (int x = 0; x < BlurMapWidth; ++x){
            for (int y = 0; y < BlurMapWidth; ++y){
                int ArrayIndex = (x * BlurMapWidth) + y;
                // Dividing by the total makes the weights sum to 1, which also cancels the
                // 1/(2πσ²) factor.
                WeightArr[ArrayIndex] /= sum;
            }
        }
		
		return WeightArr;
	}
	
	
	/// <summary>
	/// Every cell gets its normal; neighbours wrap around the edges.
	/// </summary>
	public static Color[] HeightToNormal(float[] heightData, int w, int h){
		Color[] colourData = new Color[w*h];
		
		for(int y = 0; y < h; ++y) {
		    for(int x = 0; x < w; ++x) {
		        int id = y * w + x;
		        // Neighbours wrap around the grid: for x=0 the left neighbour is x=w-1, and for
		        // y=h-1 the top neighbour is row 0.
		        int leftId = y * w + (x + w - 1) % w;
		        int rightId = y * w + (x + 1) % w;
		        int topId = ((y + 1) % h) * w + x;
		        int bottomId = ((y + h - 1) % h) * w + x;
		        float heightRight = heightData[rightId];
		        float heightTop = heightData[topId];
		        float heightLeft = heightData[leftId];
		        float heightBottom = heightData[bottomId];
		
		        // Central differences: flat ground gives nx = ny = 0 and nz = 4, so the stored
		        // colour is (0, 0.5, 0.5, 1).
		        float nx = (-2.0f * (heightTop-heightBottom)) ; //dX
		        float ny = -((heightRight-heightLeft)*2.0f) ; //dZ
		        float nz = (1.0f*4.0f); //Y
		
		        Vector2 normalXZ = new Vector2(2.0f, 0.0f);
		
		        float normRatio = 1.0f/Mathf.Sqrt(nx*nx+ny*ny+nz*nz);
		
		        Color c = new Color();
		        // Red is always 0, while green, blue and alpha carry nx, ny and nz mapped from
		        // -1..1 to 0..1.
		        c[0] = 0.0f;
		        c[1] = (nx*normRatio)*0.5f+0.5f;
		        c[2] = (ny*normRatio)*0.5f+0.5f;
		        c[3] = (nz*normRatio)*0.5f+0.5f;
		        colourData[id] = c;
		    }
		}
		return colourData;
	}
}
