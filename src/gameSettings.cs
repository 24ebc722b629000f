using UnityEngine;

[System.Serializable]
public class gameSettings : MonoBehaviour
{

	public int playerSpeed = 5;
	public bool levelMoving;
	public Camera cam;
	public float offsetWidth;
	public float offsetHeight;
	public float baseDifficulty;
	public float currentDifficulty;
	public int countDown;
	public float widthOfCurrentPlatforms;
	public int lives = 3;
	public float levelLength; //this is how long the game runs for
	public float distanceTravelled;
	public int score;
	public int stars;
	public float speed;
	public float baseSpeed;
	public bool powerup_doubleJump;
	public float jumpHeight;
	public int gravitySet;
	public logicEvents logicEvents;
	public float travelledPercent;
	public int travelBarWidth;
	public int travelBarOriginalWidth; //this is the width of the image at start
	public GUITexture progressbar;
	public int progressbarMaxWidth;
	public bool cameraFreeze;
	public Vector3 backFromDeadSpeed;
	public bool respawn;
	public Transform lastPlatform;
	public Vector3 playerVelocity;
	public bool levelComplete;
    public GUITexture nekoMarker;
	public float maxSpeed = 1;
	public int maxLives = 1;
	public int maxCollectables = 5;
	public float frameRate;
	public bool turkey;



	
	public void Awake () {
		cam = Camera.main;
		// The view height is twice the orthographic size. For example, size 5 at 16:9 gives a
		// height of 10 and a width of about 17.8.
		offsetHeight = cam.orthographicSize*2;
		offsetWidth = offsetHeight*cam.aspect;
		
		Physics.gravity = new Vector3 (0, gravitySet , 0);

		//store a max width value so that it doesn't go off the edge of the screen if it's longer than the bar onscreen
		progressbarMaxWidth = (int)progressbar.pixelInset.width;

		// These read 0 when never saved. A levelLength of 0 makes travelledPercent divide by zero
		// in Update.
		levelLength = PlayerPrefs.GetInt ("LevelLength");
		maxSpeed = PlayerPrefs.GetInt ("MaxSpeed");
		maxLives = PlayerPrefs.GetInt ("MaxLives");
		maxCollectables = PlayerPrefs.GetInt ("MaxCollectables");

	}
	
	// Use this for initialization
	public void Start () {
		baseSpeed = speed;

		GameObject g = GameObject.Find("script helper");
		logicEvents = (logicEvents)g.GetComponent("logicEvents");
	}

	public void Update () {
		//percentage travelled

		travelledPercent = distanceTravelled/levelLength;
		
		//get the value of the length of image to display
		travelBarWidth = (int)(travelledPercent*travelBarOriginalWidth);
		
		//adjust progress bar width but not go over max
        if(distanceTravelled >= 0) {
            // Once the width passes the maximum, it is frozen at its last value rather than
            // clamped.
            if(progressbar.pixelInset.width <= progressbarMaxWidth) {
                progressbar.pixelInset = new Rect(progressbar.pixelInset.x, progressbar.pixelInset.y, travelBarWidth, progressbar.pixelInset.height);
            }


       
            if(nekoMarker.pixelInset.x <= progressbarMaxWidth-96) {
                // The fixed 466 shift and the 96 margin assume the marker and bar artwork sizes in
                // pixels.
                nekoMarker.pixelInset = new Rect(travelBarWidth-466, nekoMarker.pixelInset.y, nekoMarker.pixelInset.width, nekoMarker.pixelInset.height);
        }
		}
	}

	public void FixedUpdate () {
		//get a percentage of the 'level length' so that when speed gets faster, you still complete the heighest in the same amount of time
		if(travelledPercent*100 >= baseSpeed){
			// The check comes before the update, so speed can end up above maxSpeed by one step.
			if(speed < maxSpeed) {
				speed = baseSpeed + travelledPercent*10;
			}
		}

		// Reaching the level length only freezes the camera. Completion is handled through
		// LevelComplete.
		if(distanceTravelled >= levelLength) {
			cameraFreeze = true;
		}
	}
	
	public void FindPlayer () {}

	public void LevelComplete() {
		logicEvents.LevelComplete();
	}
}
