/*
 * Scrolls a background layer against the camera. While the level is not complete it drifts left by
 * offset minus the player's x speed and up by offset, but only while the player moves right. Once
 * it falls one renderer width behind the camera it jumps one width ahead. fixToCamera pins its
 * height to the camera.
 */
using UnityEngine;
using System;

[System.Serializable]


public class midground : MonoBehaviour {

	private Transform target;
  private gameSettings gameSettings;
	private float speed;
	public float offset;
	public bool oneshot;
  private float spawnOffset;
  private float resetDistance;
  private float initialDistance;
  private Vector3 old;

  public bool fixToCamera;

  public float move;
	
	public void Awake() {
    GameObject scriptholder = GameObject.Find("script helper");
    gameSettings = (gameSettings) scriptholder.GetComponent("gameSettings");
  }
  
	public void Start () {
		target = (Transform)GameObject.Find("Main Camera").GetComponent(typeof(Transform));
    // Renderer width, used as the wrap distance on both sides.
    spawnOffset = renderer.bounds.size.x;
  }
	
  public void Update () {
  if (!gameSettings.levelComplete) {
    if (gameSettings.playerVelocity.x > 0) {
		  speed = offset - gameSettings.playerVelocity.x; // why does this have to get faster?!
		  move = speed * Time.deltaTime;
		  transform.Translate(Vector3.left * move, Space.World);
		  speed = offset;
		  move = speed * Time.deltaTime;
		  transform.Translate(Vector3.up * move, Space.World);
    }
    // Example: camera x 50 and width 10 send the layer to x 60 once it passes below x 40.
    resetDistance = target.transform.position.x - spawnOffset;
    initialDistance = target.transform.position.x + spawnOffset;
	  if (transform.position.x < resetDistance) {
		  transform.position = new Vector3(initialDistance, target.position.y, transform.position.z);
      old.y = target.position.y;
	  }
    // Uses the last computed move, which is 0 until the player first moves right.
    transform.Translate(Vector3.up * move, Space.World);
    if (fixToCamera) {
      float newHeight = target.position.y;
      Vector3 newPosition = transform.position;
      newPosition.y = newHeight;
      transform.position = newPosition;
    }

  }
}
}
