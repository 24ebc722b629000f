/*
 * Plays game sound effects as one-shots on the attached AudioSource. The GameMute preference
 * silences the AudioListener and sets effectsVol to 0. Start runs the intro countdown. When it
 * finishes, it clears the shared countDown field and starts the source's own clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

[System.Serializable]
public class gameSounds : MonoBehaviour
{
	public gameSettings gameSettings;
	public float effectsVol = 1;
	public AudioClip jump;
	public AudioClip countdown;
	public AudioClip land;
	public AudioClip fell;
	public AudioClip star;
	public AudioClip gameOver;
	public AudioClip gameStart;
	public AudioClip extraLife;
	public AudioClip welcome;
	public AudioClip levelComplete;
	public AudioClip itemGet;

	public AudioClip fujiko_fall;
	public AudioClip fujiko_gameover;
	public AudioClip fujiko_goal;
	public AudioClip fujiko_start;

	public void Awake () {

		// The source's clip is paused so that it starts only when CountDown calls Play.
		audio.Pause();
		GameObject g = GameObject.Find("script helper");
		gameSettings = (gameSettings)g.GetComponent("gameSettings");

	}

	public void Start()
	{
		if(PlayerPrefs.GetInt("GameMute") == 1) {
			AudioListener.volume = 0;
			effectsVol = 0;
		}

		StartCoroutine(CountDown());

	}
	
	public void Jump () {
		// At effectsVol 1 this plays at about 0.83. The voice clips use effectsVol+2, which is 3,
		// so they stay at 2 even when muted, and only the listener volume silences them.
		audio.PlayOneShot(jump,effectsVol/1.2f);		
	}

	public void Land () {
		audio.PlayOneShot(land,effectsVol/1.2f);
	}

	public void LevelComplete () {
		audio.PlayOneShot(fujiko_goal,effectsVol+2);
		audio.PlayOneShot(levelComplete,effectsVol/1.2f);
	}

	public void Fell () {
		audio.PlayOneShot(fell,effectsVol/2);
		audio.PlayOneShot(fujiko_fall,effectsVol+2);
	}

	public void Star () {
		audio.PlayOneShot(star,effectsVol/1.2f);
	}

	public void ExtraLife () {
		// Fixed volume 4, regardless of effectsVol.
		audio.PlayOneShot(extraLife,4);
	}

	public System.Collections.IEnumerator CountDown () {
		audio.PlayOneShot(welcome,effectsVol);
		yield return new WaitForSeconds(welcome.length);


		audio.PlayOneShot(countdown,effectsVol);
		audio.PlayOneShot(fujiko_start,effectsVol+2);

		// The two waits add up. With a 3-second voice clip and a 4-second countdown clip,
		// countDown clears 5.5 seconds after the welcome clip ends.
		yield return new WaitForSeconds(fujiko_start.length/2);

		yield return new WaitForSeconds(countdown.length);
		gameSettings.countDown = 0;
		audio.Play();
	}

	public void GameOver () {
		audio.PlayOneShot(fujiko_gameover,effectsVol+2);
		audio.PlayOneShot(gameOver,effectsVol/2);
	}

	public void ItemGet () {
		audio.PlayOneShot(itemGet,effectsVol+2);
	}
}
