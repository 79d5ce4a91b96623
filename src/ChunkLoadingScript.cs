/*
 * Keeps a row of ground chunks spaced 10 units apart along x under the player, and replaces one at
 * an end when the player nears an edge of the chunk below them. Update raycasts down from the
 * player and takes edges from the hit chunk's mesh through GetMeshEdges. It then compares the
 * player's distance to each edge midpoint. CurrentGroundObject latches, so each chunk triggers at
 * most one shift until the player stands on a different chunk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ChunkLoadingScript : MonoBehaviour
{
	List<GameObject> Chunks = new List<GameObject>();
	public GameObject Player;
	public GameObject GroundPrefab;
	private Vector3 PreviousPosition;
	private bool IsMovingRight;
	private GameObject CurrentGroundObject;
	
	/// <summary>
	/// Unordered pair of mesh-space vertices. The constructor sorts the two by x, then y, then z,
	/// so Edge(a,b) and Edge(b,a) store identical fields.
	/// </summary>
	struct Edge
	{
		public Vector3 VertexPosition1;
		public Vector3 VertexPosition2;
		
		public Edge( Vector3 v1, Vector3 v2 )
		{
			// Example: for (1,0,0) and (0,5,0), 1 < 0 fails and the x values differ, so the else
			// branch stores (0,5,0) first.
			if ( v1.x < v2.x || ( v1.x == v2.x && ( v1.y < v2.y || ( v1.y == v2.y && v1.z <= v2.z ) ) ) )
			{
				VertexPosition1 = v1;
				VertexPosition2 = v2;
			}
			else
			{
				VertexPosition1 = v2;
				VertexPosition2 = v1;
			}
		}
	}
	
	/// <summary>
	/// Used by the HashSet in GetMeshEdges to merge edges that neighbouring triangles share.
	/// </summary>
	class EdgeEqualityComparer : IEqualityComparer<Edge>
	{
		bool NearlyEqual(float a, float b, float epsilon)
		{
		    float absA = Mathf.Abs(a);
		    float absB = Mathf.Abs(b);
		    float diff = Mathf.Abs(a - b);
		 
		    if (a == b) { // shortcut, handles infinities
		        return true;
		    } else if (a == 0 || b == 0 || diff < float.Epsilon) {
		        // a or b is zero or both are extremely close to it
		        // relative error is less meaningful here
		        return diff < (epsilon * float.Epsilon);
		    } else { // use relative error
		        return diff / (absA + absB) < epsilon;
		    }
		}
		
		public bool Equals(Edge firstEdge, Edge secondEdge)
		{
			// Matches the vertices in either order, using Unity's Vector3 ==, which tolerates tiny
			// differences.
			bool Result = ( ( firstEdge.VertexPosition1 == secondEdge.VertexPosition1 && firstEdge.VertexPosition2 == secondEdge.VertexPosition2 ) 
				|| ( firstEdge.VertexPosition2 == secondEdge.VertexPosition1 && firstEdge.VertexPosition1 == secondEdge.VertexPosition2 ) );

			return Result;	
		}
		
		/// <summary>
		/// Truncates every coordinate to int and XORs all six, so the order of the two vertices
		/// cannot change the hash. For example, (0.5,0,0)-(1.2,0,0) hashes to 0 ^ 1 = 1.
		/// </summary>
		public int GetHashCode( Edge edge )
		{
			int hashVertex1 = (int)edge.VertexPosition1.x ^ (int)edge.VertexPosition1.y ^ (int)edge.VertexPosition1.z;
			int hashVertex2 = (int)edge.VertexPosition2.x ^ (int)edge.VertexPosition2.y ^ (int)edge.VertexPosition2.z;
			return ( hashVertex1 ^ hashVertex2 ).GetHashCode();
		}
	}
	
	/// <summary>
	/// Walks the index buffer three indices per triangle. For each pair of exactly equal-length
	/// sides it adds those two sides, and the set drops repeats. For a quad-half triangle
	/// (0,0),(1,0),(0,1), the two unit legs are kept and the √2 diagonal is dropped.
	/// </summary>
	Edge[] GetMeshEdges( Mesh mesh )
	{
		HashSet<Edge> edges = new HashSet<Edge>();
		
		// Check each triangle
		for ( int triangleIndices = 0; triangleIndices < mesh.triangles.Length; triangleIndices += 3 )
		{
			Vector3 triangleVertex1 = mesh.vertices[mesh.triangles[triangleIndices + 0]];
			Vector3 triangleVertex2 = mesh.vertices[mesh.triangles[triangleIndices + 1]];
			Vector3 triangleVertex3 = mesh.vertices[mesh.triangles[triangleIndices + 2]];
			
			// Check each pair of sides for equal length
			if ( Vector3.Distance( triangleVertex1, triangleVertex2 ) == Vector3.Distance( triangleVertex1, triangleVertex3 ) ) 
			{
				edges.Add( new Edge( triangleVertex1, triangleVertex2 ) );
				edges.Add( new Edge( triangleVertex1, triangleVertex3 ) );
			}
			if ( Vector3.Distance( triangleVertex1, triangleVertex2 ) == Vector3.Distance( triangleVertex2, triangleVertex3 ) ) 
			{
				edges.Add( new Edge( triangleVertex1, triangleVertex2 ) );
				edges.Add( new Edge( triangleVertex2, triangleVertex3 ) );
			}
			if ( Vector3.Distance( triangleVertex2, triangleVertex3 ) == Vector3.Distance( triangleVertex1, triangleVertex3 ) ) 
			{
				edges.Add( new Edge( triangleVertex1, triangleVertex3 ) );
				edges.Add( new Edge( triangleVertex2, triangleVertex3 ) );
			}
			
		}
		return edges.ToArray();
	}
	
	// Use this for initialization
    void Start()
    {
        // Find our initial ground pieces.
		GameObject FindResult = GameObject.Find("Ground");
		
		// Chunks starts as [copy at Ground - 10x, Ground, copy at Ground + 10x], with the copies
		// rotated 90° about x. The scene needs an object named "Ground", or FindResult is null.
		Chunks.Add(Instantiate(GroundPrefab, FindResult.transform.position - (Vector3.right * 10.0f), Quaternion.Euler(90.0f, 0.0f, 0.0f)));
		Chunks.Add(FindResult);
		Chunks.Add(Instantiate(GroundPrefab, FindResult.transform.position + (Vector3.right * 10.0f), Quaternion.Euler(90.0f, 0.0f, 0.0f)));
		
		// Seeds the previous position so the first Update measures movement from the start point.
		PreviousPosition = Player.transform.position;
    }
	
    // Update is called once per frame
    void Update()
    {
        // Standing still counts as not moving right, so it is handled by the left branch's
        // condition.
        IsMovingRight = PreviousPosition.x < Player.transform.position.x;
		
		// Find the ground object that the player is standing on via raycast.
		RaycastHit RaycastHitResult;
		// A miss skips all chunk work, but PreviousPosition is still updated at the end of the
		// frame.
		if(Physics.Raycast(Player.transform.position, Vector3.down, out RaycastHitResult))
		{
			// Find the first ground object.
			GameObject GroundObject = RaycastHitResult.collider.gameObject;

			// Stepping onto a different chunk clears the latch, so that chunk can trigger its own
			// shift.
			if(CurrentGroundObject != null && GroundObject != CurrentGroundObject)
			{
				Debug.Log("Nulling out object.");
				CurrentGroundObject = null;
			}
			
			// The object hit must have a MeshFilter, and its edges come back in mesh space.
			Edge[] CurrentMeshEdges = GetMeshEdges(GroundObject.GetComponent<MeshFilter>().mesh);
			foreach(Edge MeshEdge in CurrentMeshEdges)
			{
				// Find edge points in world space.
				Matrix4x4 modelMatrix = GroundObject.transform.localToWorldMatrix;
				// The edge midpoint in world space: both vertices are transformed by
				// localToWorldMatrix, then lerped at 0.5.
				Vector3 MeshEdgePosition = Vector3.Lerp(modelMatrix.MultiplyPoint(MeshEdge.VertexPosition1), GroundObject.transform.localToWorldMatrix.MultiplyPoint(MeshEdge.VertexPosition2), 0.5f);
				
				// Check edge distance.
				float Distance = Vector3.Distance(Player.transform.position, MeshEdgePosition);
				// Within 2 units of an edge midpoint with no latch set, this chunk is latched, so
				// later edges and frames cannot shift again.
				if(CurrentGroundObject == null && Distance <= 2.0f)
				{
					Debug.Log("Entered initial check.");
				
					CurrentGroundObject = GroundObject;
				
					// Instantiate ground to current direction.
					// Moving right.
					if(IsMovingRight && Player.transform.position.x < GroundObject.transform.position.x)
					{
						// Fires only while the player moves right but is still left of the chunk
						// centre. For example, with the chunk at x=10 and the player at x=9,
						// Chunks[0] is destroyed and a chunk at x=20 is appended.
						Debug.Log("Entered is moving right function.");
						
						Destroy(Chunks[0]);
						Chunks.RemoveAt(0);
						Chunks.Add(Instantiate(GroundPrefab, GroundObject.transform.position + (Vector3.right * 10.0f), Quaternion.Euler(90.0f, 0.0f, 0.0f)));
					}
					// Moving left.
					else if(!IsMovingRight && Player.transform.position.x > GroundObject.transform.position.x)
					{
						Debug.Log("Entered is moving left function.");
						
						// Mirror case: with the player right of the chunk centre and not moving
						// right, the last chunk is destroyed and a chunk 10 units left is inserted
						// at index 0.
						Destroy(Chunks[Chunks.Count - 1]);
						Chunks.RemoveAt(Chunks.Count-1);
						Chunks.Insert(0, Instantiate(GroundPrefab, GroundObject.transform.position + (Vector3.left * 10.0f), Quaternion.Euler(90.0f, 0.0f, 0.0f)));
					}
				}
			}
		}
		
		
		// Check position since last update to see if we're heading to the right.
		PreviousPosition = Player.transform.position;
    }
}
