/*
 * Parallax for a textured layer. Each frame it shifts the material's main texture offset against
 * the main camera's movement.
 */
using UnityEngine;

[System.Serializable]
public class foreground : MonoBehaviour
{
	public float factor;
	private Vector3 lastPos;
	public bool Yoff;

	public void Awake () {
	}
	
	public void Start()
	{
		lastPos = transform.position;
	}
	
	public void Update()
	{
		Vector3 velocity = Camera.main.transform.position - lastPos;
		lastPos = Camera.main.transform.position;
		Vector2 layerOffset = renderer.material.mainTextureOffset;
		// For example, with factor 0.2, a camera moving 0.5 right lowers the x offset by 0.1.
		// Setting Yoff pins the y offset at 0.
		layerOffset.x = layerOffset.x + -velocity.x*factor;
		if(!Yoff){
			layerOffset.y = layerOffset.y + -velocity.y*factor;
		}else{
			layerOffset.y = 0;
		}
		renderer.material.SetTextureOffset ("_MainTex", layerOffset);
	}
}
