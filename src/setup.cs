/*
 * Writes startup settings into PlayerPrefs from inspector toggles, then loads the main menu scene.
 * Start runs once: it stores mute, clears ShowLevels, optionally zeroes scores, items and lives or
 * marks every item collected, sets language and platform flags, and finally calls LoadGame.
 */
using UnityEngine;

public class setup : MonoBehaviour {

	public bool mute;
	public bool japaneseLanguageMode;
	private string lang;

	public bool resetScores;
	public bool resetItems;
	public bool resetLives;
	public bool collectedAll;

	public virtual void Start () {
		if (mute) {
			PlayerPrefs.SetInt("GameMute", 1);
			Debug.Log ("mute on");
		}
		else {
			PlayerPrefs.SetInt("GameMute", 0);
		}

		PlayerPrefs.SetInt("ShowLevels",0);

		if (resetScores) {
			PlayerPrefs.SetInt("Score1-1", 0);
			PlayerPrefs.SetInt("Score1-2", 0);
			PlayerPrefs.SetInt("Score1-3", 0);
			PlayerPrefs.SetInt("Score2-1", 0);
			PlayerPrefs.SetInt("Score2-2", 0);
			PlayerPrefs.SetInt("Score2-3", 0);
			PlayerPrefs.SetInt("Score3-1", 0);
			PlayerPrefs.SetInt("Score3-2", 0);
			PlayerPrefs.SetInt("Score3-3", 0);
		}
	
		if (resetItems) {
			PlayerPrefs.SetInt("banana1", 0);
			PlayerPrefs.SetInt("banana2", 0);
			PlayerPrefs.SetInt("banana3", 0);
			PlayerPrefs.SetInt("fish1", 0);
			PlayerPrefs.SetInt("fish2", 0);
			PlayerPrefs.SetInt("fish3", 0);
			PlayerPrefs.SetInt("tako1", 0);
			PlayerPrefs.SetInt("tako2", 0);
			PlayerPrefs.SetInt("tako3", 0);
		}

		// Runs after the reset block, so when both flags are set the items end up as 1.
		if (collectedAll) {
			PlayerPrefs.SetInt("banana1", 1);
			PlayerPrefs.SetInt("banana2", 1);
			PlayerPrefs.SetInt("banana3", 1);
			PlayerPrefs.SetInt("fish1", 1);
			PlayerPrefs.SetInt("fish2", 1);
			PlayerPrefs.SetInt("fish3", 1);
			PlayerPrefs.SetInt("tako1", 1);
			PlayerPrefs.SetInt("tako2", 1);
			PlayerPrefs.SetInt("tako3", 1);
		}

		if (resetLives) {
			PlayerPrefs.SetInt("catsForW1", 0);
			PlayerPrefs.SetInt("catsForW2", 0);
			PlayerPrefs.SetInt("catsForW3", 0);
		}


		lang = Application.systemLanguage.ToString();		
		// The inspector flag forces Japanese even when the system language differs.
		if (lang == "Japanese" || japaneseLanguageMode) {
			PlayerPrefs.SetInt("Japanese",1);
			Debug.Log ("Japanese");
		}
		else {
			PlayerPrefs.SetInt("Japanese",0);
			Debug.Log(Application.systemLanguage);
		}

		// Only these two exact widths mark the platform as iPad; any other width stores "other".
		if (Screen.width == 1024 || Screen.width == 2048) {
			PlayerPrefs.SetString("Platform","iPad");
			Debug.Log("ipad detected");
		}

		else
			PlayerPrefs.SetString ("Platform", "other");

		LoadGame ();
	
	}
	
	public virtual void Update () {
		
	}

	/// <summary>
	/// Virtual, so a subclass can load a different scene; Start calls it last, after every key is
	/// written.
	/// </summary>
	public virtual void LoadGame() {
		Application.LoadLevel("mainMenu");
	}
}
