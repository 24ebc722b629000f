/*
 * Runs one level's flow around the player. Awake finds shared settings, sounds and the level
 * builder by scene object name and fades the camera in. Start spawns the player and any carried
 * cats, and Update redraws score, lives and stars each frame. Fell either spends a life and
 * respawns the player on the last platform, or ends the run and returns to the menu. LevelComplete
 * freezes play, saves through SetScore, submits the score and loads the menu. PlayerPrefs keys
 * such as LevelInPlay and the per-world cat counts carry state between scenes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]

public class logicEvents : MonoBehaviour {

  /// <summary>
  /// Filled in Awake from scene lookups by name; Update, CountDown and the other coroutines assume
  /// these lookups succeeded.
  /// </summary>
  private gameSettings gameSettings;
  private levelBuilder levelBuilder;
  private gameSounds gameSounds;
  private Transform target;

  public GameObject playerObj;
  public Transform spawner;
  public GUIText scoreHolder;
  public GUIText jumpsleftHolder;
  public GUIText stars;
  public tk2dTextMesh starsMesh;
  public tk2dTextMesh scoreMesh;
  /// <summary>
  /// Spare lives that Fell spends; at 0 the next fall ends the run. SpawnLives declares its own
  /// local with this name, so spawning cats leaves this field unchanged.
  /// </summary>
  public int lives;
  public GameObject player;


  /// <summary>
  /// Recomputed in Update only while distance is positive; SetScore and UpdateHighscores read
  /// whatever value it last held.
  /// </summary>
  public int scoreTotal;

  /// <summary>
  /// Index 0 is the player added by SpawnPlayer; Fell only removes entries after it, and SetScore
  /// saves Count-1 as the cats carried into the next level.
  /// </summary>
  public List<GameObject> leaderList;

  public void Awake() {
    GameObject gameObj = GameObject.Find("script helper");
    gameSettings = (gameSettings) gameObj.GetComponent("gameSettings");
    target = (Transform)GameObject.Find("Main Camera").GetComponent(typeof(Transform));
    gameObj = GameObject.Find("Main Camera");
    this.gameSounds = (gameSounds) gameObj.GetComponent("gameSounds");
    gameObj = GameObject.Find("script helper");
    this.levelBuilder = (levelBuilder) gameObj.GetComponent("levelBuilder");
    // Started in Awake so the fade begins before Start spawns the player.
    StartCoroutine(FadeIn());
}
  
	public void Start () {  
      StartCoroutine(CountDown());  
	}

	/// <summary>
	/// Adds the overlay and fades to black over 0.5 seconds without removing it; WaitForIt then
	/// loads another scene.
	/// </summary>
	public void FadeOut() {
	iTween.CameraFadeAdd();
		iTween.CameraFadeTo( new Hashtable { { "amount", 1 }, { "time", 0.5f } } );
	}
	
  /// <summary>
  /// Fades from full black over 0.5 seconds, waits the same time, then destroys the overlay so that
  /// FadeOut must add a new one.
  /// </summary>
  public IEnumerator FadeIn() {
    iTween.CameraFadeAdd();
    iTween.CameraFadeFrom( new Hashtable { { "amount", 1 }, { "time", 0.5f } } );
    yield return new WaitForSeconds(0.5f);
    iTween.CameraFadeDestroy();
	}

	public void Update () {
		if (gameSettings.distanceTravelled > 0) {
			// Example: distance 123.6 and score 50 give Round 124 plus 50, so 174; "n0" adds group
			// separators, so 1234 shows as "1,234" under an English culture.
			scoreTotal = (int) (Mathf.Round(gameSettings.distanceTravelled) + gameSettings.score);
			string scores = scoreTotal.ToString("n0");

			scoreMesh.text = scores;
		}
		jumpsleftHolder.text = "Lives: " + lives;
		starsMesh.text = gameSettings.stars.ToString("n0");

		// Commit pushes the changed text into the tk2d meshes.
		scoreMesh.Commit();
		starsMesh.Commit();

	}

  /// <summary>
  /// Holds the level still, puts the spawner a quarter of the offset width left of the camera and a
  /// quarter of the offset height above it, spawns, then waits until countDown is no longer
  /// positive before letting the level move.
  /// </summary>
  public IEnumerator CountDown() {
    gameSettings.levelMoving = false;
    
    Vector3 spawnPosition = spawner.transform.position;
    // Example: camera x 40 and offsetWidth 20 put the spawner at x 35.
    spawnPosition.x = (target.transform.position.x - (gameSettings.offsetWidth/4));
    spawnPosition.y = (target.transform.position.y + (gameSettings.offsetHeight/4));
    spawner.transform.position = spawnPosition;
    
    SpawnPlayer();
    while(gameSettings.countDown > 0) yield return null;
    gameSettings.levelMoving = true;
}

public void SpawnPlayer() {
	player = (GameObject) UnityEngine.Object.Instantiate(playerObj, spawner.transform.position, spawner.transform.rotation);
	player.name = "player";
	// Added first so the player sits at index 0 of leaderList.
	leaderList.Add(player);
	SpawnLives();
}

public void SpawnLives() {
	int lives = 0;
	// Cats carry over only into the second and third levels of each world; every other level
	// spawns none.
	if (PlayerPrefs.GetInt("LevelInPlay") == 12 || PlayerPrefs.GetInt("LevelInPlay") == 13) lives = PlayerPrefs.GetInt("catsForW1");
	if (PlayerPrefs.GetInt("LevelInPlay") == 22 || PlayerPrefs.GetInt("LevelInPlay") == 23) lives = PlayerPrefs.GetInt("catsForW2");
	if (PlayerPrefs.GetInt("LevelInPlay") == 32 || PlayerPrefs.GetInt("LevelInPlay") == 33) lives = PlayerPrefs.GetInt("catsForW3");
	for (int i=0;i<lives;i++) {
		// Each pick removes its prefab from pileOfCats, so no prefab repeats and the carried count
		// must not exceed the pile size.
		int randomNumber = UnityEngine.Random.Range(0,levelBuilder.pileOfCats.Count);
		UnityEngine.Object.Instantiate(levelBuilder.pileOfCats[randomNumber], player.transform.position, player.transform.rotation);
		levelBuilder.livesSpawned++;
		levelBuilder.pileOfCats.RemoveAt(randomNumber);
	}
}

public IEnumerator Fell() {
if (lives > 0) { // there's a spare life!	
	// destroy a random cat following the player in the leader list
	if (leaderList.Count > 1) {
		// Range excludes its upper bound, so index 0 (the player) is never chosen; with Count 3
		// the pick is 1 or 2.
		int randomCat = UnityEngine.Random.Range(1,leaderList.Count);
		Debug.Log(leaderList[randomCat]);
		yield return null;
		Destroy(leaderList[randomCat]);
		leaderList.RemoveAt(randomCat);
	}
	
  	lives--;
    // Camera and level stay frozen while the fall sound plays.
    gameSettings.cameraFreeze = true;
    gameSettings.levelMoving = false;
		player.rigidbody.velocity = Vector3.zero;
		gameSounds.audio.Pause();
		gameSounds.Fell();
    // Waits out the fall clip plus 0.1 seconds before resuming the music.
    yield return new WaitForSeconds(gameSounds.fell.length + 0.1f);
    gameSounds.audio.Play();

    // Respawn point is the last platform raised by the player's height, at z -0.5.
    spawner.position = gameSettings.lastPlatform.position;
    Vector3 spawnPosition = spawner.position;
    spawnPosition.y += player.renderer.bounds.size.y;
    spawnPosition.z = -0.5f;
    spawner.position = spawnPosition;
    player.transform.position = spawner.transform.position;
  gameSettings.cameraFreeze = false;
  // Half a second passes before the level scrolls again.
  yield return new WaitForSeconds(0.5f);
  gameSettings.levelMoving = true;
} else { // nope, out of lives
  gameSettings.cameraFreeze = true;
	gameSettings.levelMoving = false;
	player.rigidbody.velocity = Vector3.zero;
	gameSounds.audio.Pause();
	gameSounds.GameOver();
	// On game over the whole world's carried cats reset to 0, including from its first level.
	if (PlayerPrefs.GetInt("LevelInPlay") == 11 || PlayerPrefs.GetInt("LevelInPlay") == 12 || PlayerPrefs.GetInt("LevelInPlay") == 13) PlayerPrefs.SetInt("catsForW1",0);
	if (PlayerPrefs.GetInt("LevelInPlay") == 21 || PlayerPrefs.GetInt("LevelInPlay") == 22 || PlayerPrefs.GetInt("LevelInPlay") == 23) PlayerPrefs.SetInt("catsForW2",0);
	if (PlayerPrefs.GetInt("LevelInPlay") == 31 || PlayerPrefs.GetInt("LevelInPlay") == 32 || PlayerPrefs.GetInt("LevelInPlay") == 33) PlayerPrefs.SetInt("catsForW3",0);
	yield return new WaitForSeconds(gameSounds.gameOver.length);

	// ShowLevels is set before the menu loads.
	PlayerPrefs.SetInt("ShowLevels", 1);
  Application.LoadLevel("mainMenu");
}
}

public void LevelComplete() {
  gameSettings.turkey = true;
  gameSettings.cameraFreeze = true;
  gameSettings.levelMoving = false;
	player.rigidbody.velocity = Vector3.zero;
	gameSounds.audio.Pause();
	gameSounds.LevelComplete();
	// The rest of the ending runs as a coroutine so this call returns at once.
	StartCoroutine(WaitForIt());
}

public IEnumerator WaitForIt () {
	// Starts the 0.5-second fade so that it ends with the completion clip.
	yield return new WaitForSeconds(gameSounds.levelComplete.length - 0.5f);
	FadeOut();
	// First check if new high score and save
	bool isHighScore = SetScore();
	
	// Waits for the submission to finish before leaving the scene.
	yield return StartCoroutine(UpdateHighscores(isHighScore));
	yield return new WaitForSeconds(0.5f);
  PlayerPrefs.SetInt("ShowLevels", 1);
  Application.LoadLevel("mainMenu");
   
}

public void Collected(string collectableName) {
  // Only these nine names are stored as flags of 1; any other name is just logged.
  if (collectableName == "banana1") PlayerPrefs.SetInt("banana1", 1);
  if (collectableName == "banana2") PlayerPrefs.SetInt("banana2", 1);
  if (collectableName == "banana3") PlayerPrefs.SetInt("banana3", 1);
  if (collectableName == "fish1") PlayerPrefs.SetInt("fish1", 1);
  if (collectableName == "fish2") PlayerPrefs.SetInt("fish2", 1);
  if (collectableName == "fish3") PlayerPrefs.SetInt("fish3", 1);
  if (collectableName == "tako1") PlayerPrefs.SetInt("tako1", 1);
  if (collectableName == "tako2") PlayerPrefs.SetInt("tako2", 1);
  if (collectableName == "tako3") PlayerPrefs.SetInt("tako3", 1);
  Debug.Log("wrote to playerprefs: " + collectableName);
}

	/// <summary>
	/// Passes LevelInPlay and scoreTotal to the SCR_SubmitHighscore component on this same
	/// GameObject.
	/// </summary>
	public IEnumerator UpdateHighscores(bool isHighScore) {
		int stage = PlayerPrefs.GetInt("LevelInPlay");
		int score = scoreTotal;
		SCR_SubmitHighscore script = (SCR_SubmitHighscore) this.GetComponent("SCR_SubmitHighscore");
		yield return StartCoroutine(script.UpdateHighscores(stage, score));
		yield return null;
	}

/// <summary>
/// LevelInPlay encodes world and level as two digits: 23 selects key "Score2-3" and "catsForW2".
/// Only a strictly greater score is saved; an unsaved key reads as 0. Cats carried are saved
/// whether or not the score is a record.
/// </summary>
public bool SetScore() {
	bool isHighScore = false;
	// only do it for a new score! AND set how many lives are left for that stage)
	// world one levels
	if (PlayerPrefs.GetInt("LevelInPlay") == 11) {
		if (scoreTotal > PlayerPrefs.GetInt("Score1-1")) {
			PlayerPrefs.SetInt("Score1-1", scoreTotal);
			isHighScore = true;
		}
    if (leaderList.Count > 0) PlayerPrefs.SetInt("catsForW1",(leaderList.Count-1));
	}
	if (PlayerPrefs.GetInt("LevelInPlay") == 12) {
		if (scoreTotal > PlayerPrefs.GetInt("Score1-2")) {
			PlayerPrefs.SetInt("Score1-2", scoreTotal);
			isHighScore = true;
		}
    if (leaderList.Count > 0) PlayerPrefs.SetInt("catsForW1",(leaderList.Count-1));
	}
	if (PlayerPrefs.GetInt("LevelInPlay") == 13) {
		if (scoreTotal > PlayerPrefs.GetInt("Score1-3")) {
			PlayerPrefs.SetInt("Score1-3", scoreTotal);
			isHighScore = true;
		}
    if (leaderList.Count > 0) PlayerPrefs.SetInt("catsForW1",(leaderList.Count-1));
	}
	// world two levels
	if (PlayerPrefs.GetInt("LevelInPlay") == 21) {
		if (scoreTotal > PlayerPrefs.GetInt("Score2-1")) {
			PlayerPrefs.SetInt("Score2-1", scoreTotal);
			isHighScore = true;
		}
    if (leaderList.Count > 0) PlayerPrefs.SetInt("catsForW2",(leaderList.Count-1));
	}
	if (PlayerPrefs.GetInt("LevelInPlay") == 22) {
		if (scoreTotal > PlayerPrefs.GetInt("Score2-2")) {
			PlayerPrefs.SetInt("Score2-2", scoreTotal);
			isHighScore = true;
		}
    if (leaderList.Count > 0) PlayerPrefs.SetInt("catsForW2",(leaderList.Count-1));
	}
	if (PlayerPrefs.GetInt("LevelInPlay") == 23) {
		if (scoreTotal > PlayerPrefs.GetInt("Score2-3")) {
			PlayerPrefs.SetInt("Score2-3", scoreTotal);
			isHighScore = true;
		}
    if (leaderList.Count > 0) PlayerPrefs.SetInt("catsForW2",(leaderList.Count-1));
	}
	// world three levels
	if (PlayerPrefs.GetInt("LevelInPlay") == 31) {
		if (scoreTotal > PlayerPrefs.GetInt("Score3-1")) {
			PlayerPrefs.SetInt("Score3-1", scoreTotal);
			isHighScore = true;
		}
    if (leaderList.Count > 0) PlayerPrefs.SetInt("catsForW3",(leaderList.Count-1));
	}
	if (PlayerPrefs.GetInt("LevelInPlay") == 32) {
		if (scoreTotal > PlayerPrefs.GetInt("Score3-2")) {
			PlayerPrefs.SetInt("Score3-2", scoreTotal);
			isHighScore = true;
		}
    if (leaderList.Count > 0) PlayerPrefs.SetInt("catsForW3",(leaderList.Count-1));
	}
	if (PlayerPrefs.GetInt("LevelInPlay") == 33) {
		if (scoreTotal > PlayerPrefs.GetInt("Score3-3")) {
			PlayerPrefs.SetInt("Score3-3", scoreTotal);
			isHighScore = true;
		}
    if (leaderList.Count > 0) PlayerPrefs.SetInt("catsForW3",(leaderList.Count-1));
	}
    Debug.Log("set score for level " + PlayerPrefs.GetInt("LevelInPlay"));
    Debug.Log(scoreTotal);
	return isHighScore;
}
}
