/*
 * Moves this camera each frame to follow the object named "player", using the shared settings
 * component found on "script helper" to pause while cameraFreeze is set. The camera first eases
 * toward the target, then its x is pinned directly.
 */
using UnityEngine;

[System.Serializable]
public class camera : MonoBehaviour
{
	private Transform target;
	private int offsetX;
	private gameSettings gameSettings;
	public float dampTime = 0.1f;
	private Vector3 velocity = Vector3.zero;
	
	public void Awake()
	{
		GameObject g = GameObject.Find("script helper");
		gameSettings = (gameSettings)g.GetComponent("gameSettings");
	}
	
	public void Start()
	{
		target = (Transform)GameObject.Find("player").GetComponent(typeof(Transform));		
	}
	
	public void Update()
	{
		if(target && gameSettings.cameraFreeze == false)
		{
			Vector3 point = camera.WorldToViewportPoint(target.position);
			// Delta is how far the target sits from the point at the viewport's left edge and
			// middle height, so SmoothDamp eases the camera until the target reaches that point.
			Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0, 0.5f, point.z));
			Vector3 destination = transform.position + delta;
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
		
		if(gameSettings.cameraFreeze == false)
		{
			// This overrides the eased x. offsetWidth is the full visible width, so the camera
			// centre sits a fifth of the screen ahead: at width 10 that is 2 units, leaving the
			// player 30% in from the left.
			float newXPos = target.position.x + gameSettings.offsetWidth/5;
			Vector3 newXPosVector = transform.position;
			newXPosVector.x = newXPos;
			transform.position = newXPosVector;
		}
	}
}
