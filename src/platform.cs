using UnityEngine;

[System.Serializable]

public class platform : MonoBehaviour {

  gameSettings gameSettings;
  Transform target;
  float offset;
  public float mySpace;

  // Use this for initialization
  public void Awake () {
    GameObject scriptholder = GameObject.Find("script helper");
    gameSettings = (gameSettings) scriptholder.GetComponent("gameSettings");
    target = (Transform) GameObject.Find("Main Camera").GetComponent(typeof(Transform));
    offset = gameSettings.offsetWidth;
  }
	
	public void FixedUpdate () {
    // The cutoff is four offset widths left of the camera.
    if (transform.position.x <= (target.transform.position.x - (offset * 4))) {
      Remove();
    }
  }	

	public void Remove() {
      // Subtract this platform's width before destroying it so the tracked total matches the
      // platforms that remain.
      gameSettings.widthOfCurrentPlatforms = gameSettings.widthOfCurrentPlatforms - mySpace;
      // Destroy waits for the frame's end; disabled, the frame's later fixed steps don't remove it again.
      enabled = false;
       Destroy(gameObject);
  }  
}
