/*
 * Colors each mesh vertex by blending color1 into color2 along its UV v coordinate.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]

public class gradientbg : MonoBehaviour {

	 public Color color1;
	 public Color color2;
	 
	 public void Start() {
	  Mesh mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
	  Vector2[] uv = mesh.uv;
	  Color[] colors = new Color[uv.Length];
	  for (var i=0;i<uv.Length;i++){
	   // A v of 0 gives color1, 1 gives color2, and 0.5 an even mix.
	   colors[i] = Color.Lerp(color1, color2, uv[i].y);
	  }
	  mesh.colors = colors;
	 }
	}
