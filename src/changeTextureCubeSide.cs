/*
 * Replaces the UVs of this object's mesh on Start so each group of four vertices samples its own
 * cell of a texture laid out in thirds. Six cells are used, three per row, in the lower two thirds
 * of the texture. The mesh must have at least 24 vertices, as Unity's built-in cube does, or the
 * indexed writes throw.
 */
using UnityEngine;

public class changeTextureCubeSide : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// MeshFilter.mesh gives this object its own mesh instance, so other objects sharing the
		// mesh asset keep their UVs.
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		// Any vertex past index 23 keeps the default (0,0).
		Vector2[] uvs = new Vector2[mesh.vertices.Length];
		
		uvs[0] = new Vector2(0, 0);
		uvs[1] = new Vector2(0.333f, 0);
		uvs[2] = new Vector2(0, 0.333f);
		uvs[3] = new Vector2(0.333f, 0.333f);
		
		// Neighbouring cells are set 0.001 apart, for example 0.333 against 0.334, so no two cells
		// share an edge coordinate.
		uvs[4] = new Vector2(0.334f, 0.333f);
		uvs[5] = new Vector2(0.666f, 0.333f);
		uvs[8] = new Vector2(0.334f, 0);
		uvs[9] = new Vector2(0.666f, 0);
		
		uvs[6] = new Vector2(1f, 0);
		uvs[7] = new Vector2(0.667f, 0);
		uvs[10] =new Vector2(1f, 0.333f);
		uvs[11]= new Vector2(0.667f, 0.333f);
		
		uvs[12]= new Vector2(0, 0.334f);
		uvs[13]= new Vector2(0, 0.666f);
		uvs[14]= new Vector2(0.333f, 0.666f);
		uvs[15]= new Vector2(0.333f, 0.334f);
		
		uvs[16]= new Vector2(0.334f, 0.334f);
		uvs[17]= new Vector2(0.334f, 0.666f);
		uvs[18]= new Vector2(0.666f, 0.666f);
		uvs[19]= new Vector2(0.666f, 0.334f);
		
		uvs[20]= new Vector2(0.667f, 0.334f);
		uvs[21]= new Vector2(0.667f, 0.666f);
		uvs[22]= new Vector2(1f, 0.666f);
		uvs[23]= new Vector2(1f, 0.334f);

		// The UVs apply only once the whole array is assigned back to the mesh.
		mesh.uv = uvs;
	}
}
