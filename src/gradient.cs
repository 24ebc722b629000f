/*
 * Alternates startColor and endColor over the first four vertices of the mesh to make a gradient.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]

public class gradient : MonoBehaviour {

	public Color startColor = Color.red;
	public Color endColor = Color.blue;
	
	public void Start(){
		Mesh mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
		// The length must match the vertex count, and any vertices after the fourth keep a zero
		// color.
		Color[] colors = new Color[mesh.vertices.Length];
		
		colors[0] = startColor;
		colors[1] = endColor;
		colors[2] = startColor;
		colors[3] = endColor;
		mesh.colors = colors;
	}
}
