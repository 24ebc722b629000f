/*
 * Runs the main-menu scene: on start it applies the saved mute setting and then either fades
 * straight into level select or plays a three-panel intro. Screens are GameObjects switched on and
 * off by the Show methods, and the audioLogic and audioLogicReverse objects are kept as a pair
 * with one on and one off. The intro coroutine and SkipIntro share the introSkipped flag, so a
 * skip cuts the intro short at its next check. Each level loader coroutine writes that level's
 * parameters to PlayerPrefs, fades the camera to black over half a second, then loads the world's
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ System.Serializable ]
public class mainMenu : MonoBehaviour
{
	 /// <summary>
	 /// Zeroed in Start when the mute pref is set; otherwise it keeps its inspector value.
	 /// </summary>
	 public float effectsVol;
	 public bool busy;
	 /// <summary>
	 /// Looked up at the end of Start; ShowCollection calls into it, so it must not run before
	 /// Start.
	 /// </summary>
	 private collectedItemAnim collectedItemAnim;
	 public GameObject screenTitle;
	 public GameObject screenLevels;
	 public GameObject screenCollection;
	 public GameObject screenCredits;
	 public GameObject audioLogic;
	 public GameObject audioLogicReverse;
	 public GameObject cut1;
	 public GameObject cut2;
	 public GameObject cut3;
	 public GameObject bg;
	 public GameObject skipButton;
	 public GameObject[] levelSelectButtons;
	 /// <summary>
	 /// Set by SkipIntro or by the skipIntro pref. Intro reads it after each wait, so a skip during
	 /// a wait stops the rest of the sequence.
	 /// </summary>
	 public bool introSkipped;
	 /// <summary>
	 /// Makes the iPad shrink happen once per instance, so calling Showlevels again does not keep
	 /// taking 0.2 off the button scale.
	 /// </summary>
	 private bool buttonResize;
	
	
	public virtual void  Start (){
				
		// GetInt returns 0 for a missing key, so a player who never set the pref starts unmuted.
		// Setting AudioListener.volume to 0 silences all audio, not just effects.
		if (PlayerPrefs.GetInt("GameMute") == 1) {
			AudioListener.volume = 0;
			effectsVol = 0;
		}		
		
		// A value of 1 skips the intro and opens level select behind a fade-in. Any other value
		// plays the intro.
		if (PlayerPrefs.GetInt("ShowLevels") == 1) {
			StartCoroutine( FadeIn() );
			Showlevels();
			audioLogic.SetActive(true);
			audioLogicReverse.SetActive(false);
			skipButton.SetActive(false);
		} else {
			// Every screen and the background are hidden so that only the first cut panel is
			// visible while Intro runs.
			cut1.SetActive(true);
			screenTitle.SetActive(false);
			audioLogic.SetActive(true);
			audioLogicReverse.SetActive(false);
			screenLevels.SetActive(false);
			screenCredits.SetActive(false);
			screenCollection.SetActive(false);
			bg.SetActive(false);
			StartCoroutine( Intro() );
		}
			
		// If no object named _scriptHelper exists, Find returns null and this line throws.
		collectedItemAnim = (collectedItemAnim)GameObject.Find("_scriptHelper").GetComponent("collectedItemAnim");
	
}
	
	
	public virtual void  Update ()
	{
	
	}
	
	
	public virtual void  OnGUI ()
	{
	
	}
	
	
	public virtual void  WebLinkFacebook ()
	{
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}
	
	
	public virtual void  WebLinkTwitter ()
	{
		Application.OpenURL("https://twitter.com/example_studio");
	}
	
	
	/// <summary>
	/// Adds a full-screen fade overlay and tweens it to opaque over 0.5 s. It returns at once, so
	/// callers wait the 0.5 s themselves before changing scene.
	/// </summary>
	public virtual void  FadeOut ()
	{
		iTween.CameraFadeAdd(  );
         var cameraFade = iTween.Hash( "amount", 1, "time", 0.5f );
         iTween.CameraFadeTo( cameraFade );
	}
	
	
	/// <summary>
	/// Starts the overlay fully opaque and tweens it clear over 0.5 s. After the same 0.5 s it
	/// destroys the overlay so it does not stay in the scene.
	/// </summary>
	public virtual IEnumerator  FadeIn ()
	{
		iTween.CameraFadeAdd(  );
         var cameraFade = iTween.Hash( "amount", 1, "time", 0.5f );
         iTween.CameraFadeFrom( cameraFade );
         yield return new WaitForSeconds(0.5f);
         iTween.CameraFadeDestroy();
         
		
	}

	
	
	/// <summary>
	/// Uninterrupted, the panels show for 4 + 2 + 2 = 8 seconds in total. The repeated introSkipped
	/// checks let SkipIntro end the sequence at the next panel boundary.
	/// </summary>
	public virtual IEnumerator  Intro ()
	{
		// skippedAtStart records a pref-forced skip so that the final check still calls SkipIntro
		// even though introSkipped is already true.
		if (PlayerPrefs.GetInt("skipIntro") == 1) introSkipped = true;
		bool skippedAtStart = introSkipped;
		
		if (!introSkipped)
		{
		
			cut1.SetActive(true);
			yield return new WaitForSeconds(4);			
			cut1.SetActive(false);
			
			if (!introSkipped)
			{
				
				cut2.SetActive(true);
				yield return new WaitForSeconds(2);
				cut2.SetActive(false);
				
				if (!introSkipped)
				{
				
					cut3.SetActive(true);
					yield return new WaitForSeconds(2);
					cut3.SetActive(false);
					skipButton.SetActive(false);
					if (!introSkipped) ShowTop();
				
				}
				
			}
		
		}		
		
		// Reached whether the intro played fully, was skipped by the button, or skipIntro was set;
		// a button's SkipIntro has already shown the title, so the screen the player opened since stays.
		if (skippedAtStart || !introSkipped) SkipIntro();
			
		// Cleared so the forced skip only applies to the one menu entry that requested it.
		PlayerPrefs.SetInt("skipIntro",0);

		
	}
	
	
	/// <summary>
	/// Hides all cut panels and the skip button, then shows the title screen. Setting introSkipped
	/// also makes a running Intro stop at its next check.
	/// </summary>
	public virtual void  SkipIntro ()
	{
		introSkipped = true;
		cut1.SetActive(false);
		cut2.SetActive(false);
		cut3.SetActive(false);
		skipButton.SetActive(false);
		ShowTop();
	}
	
	
	public virtual void  Showlevels ()
	{
		// Only the exact string "iPad" triggers the shrink; any other value leaves the buttons at
		// their authored scale.
		if (PlayerPrefs.GetString("Platform") == "iPad") {
			if(!buttonResize)
			{
				foreach (GameObject go in levelSelectButtons) {
					// Vector3(x, y) has z = 0, so only x and y shrink. For example, a scale of (1,
					// 1, 1) becomes (0.8, 0.8, 1).
					go.transform.localScale = go.transform.localScale - new Vector3(.2f,.2f);
				}				
				
				buttonResize = true;
			}
		}
		
		screenTitle.SetActive(false);
		screenLevels.SetActive(true);
		screenCredits.SetActive(false);
		bg.SetActive(true);
	}
	
	
	/// <summary>
	/// Leaves screenLevels and bg as they are, then tells collectedItemAnim that the collection
	/// screen is showing.
	/// </summary>
	public virtual void  ShowCollection ()
	{
		screenTitle.SetActive(false);
		screenCollection.SetActive(true);
		screenCredits.SetActive(false);
		collectedItemAnim.CollectionScreenShowing();
	}
	
	
	/// <summary>
	/// Turns audioLogic off and audioLogicReverse on. ShowTop swaps them back.
	/// </summary>
	public virtual void  ShowCredits ()
	{
		screenTitle.SetActive(false);
		screenCollection.SetActive(false);
		screenCredits.SetActive(true);
		audioLogic.SetActive(false);
		audioLogicReverse.SetActive(true);
	}
	
	
	/// <summary>
	/// Also restores the audioLogic / audioLogicReverse pair that ShowCredits swaps.
	/// </summary>
	public virtual void  ShowTop ()
	{
		screenLevels.SetActive(false);
		screenCollection.SetActive(false);
		screenTitle.SetActive(true);
		screenCredits.SetActive(false);
		audioLogic.SetActive(true);
		audioLogicReverse.SetActive(false);
		bg.SetActive(true);
	}
	
	
	/// <summary>
	/// Being an iterator, the body only runs when started with StartCoroutine. Called as a plain
	/// method it writes no prefs and loads nothing. The 0.5 s wait matches FadeOut's tween time, so
	/// the scene changes once the screen is black.
	/// </summary>
	public virtual IEnumerator  LoadLevelW1L1 ()
	{
		PlayerPrefs.SetInt("LevelLength",100);
		PlayerPrefs.SetInt("MaxSpeed",  5);
		PlayerPrefs.SetInt("MaxGapX",1);
		PlayerPrefs.SetInt("MaxLives",3);
		PlayerPrefs.SetInt("MaxCollectables",1);
		// Across the nine loaders this value is world times ten plus level; for example,
		// LoadLevelW2L3 writes 23.
		PlayerPrefs.SetInt("LevelInPlay",11);
		
		FadeOut();
			
		yield return new WaitForSeconds(0.5f);
		
		// All three world 1 loaders load level01; they differ only in the prefs written above.
		Application.LoadLevel("level01");


	}
	
	
	/// <summary>
	/// Same steps as W1L1 with a longer level (250), higher max speed (10) and wider max gap (3).
	/// </summary>
	public virtual IEnumerator  LoadLevelW1L2 ()
	{
		PlayerPrefs.SetInt("LevelLength", 250);
		PlayerPrefs.SetInt("MaxSpeed", 10);
		PlayerPrefs.SetInt("MaxGapX", 3);
		PlayerPrefs.SetInt("MaxLives", 3);
		PlayerPrefs.SetInt("MaxCollectables", 1);
		PlayerPrefs.SetInt("LevelInPlay", 12);
		
		FadeOut();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("level01");
	
	}
	
	
	public virtual IEnumerator  LoadLevelW1L3 ()
	{
		PlayerPrefs.SetInt("LevelLength",500);
		PlayerPrefs.SetInt("MaxSpeed", 15);
		PlayerPrefs.SetInt("MaxGapX",7);
		PlayerPrefs.SetInt("MaxLives",3);
		PlayerPrefs.SetInt("MaxCollectables",1);
		PlayerPrefs.SetInt("LevelInPlay",13);
		
		FadeOut();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("level01");
	
	}
	
	
	/// <summary>
	/// World 2 uses the same length/speed/gap steps as world 1 (100/5/1, 250/10/3, 500/15/7), but
	/// with 4 lives and the level02 scene.
	/// </summary>
	public virtual IEnumerator  LoadLevelW2L1 ()
	{
		
		PlayerPrefs.SetInt("LevelLength",100);
		PlayerPrefs.SetInt("MaxSpeed",5);
		PlayerPrefs.SetInt("MaxGapX",1);
		PlayerPrefs.SetInt("MaxLives",4);
		PlayerPrefs.SetInt("MaxCollectables",1);
		PlayerPrefs.SetInt("LevelInPlay",21);
		FadeOut();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("level02");
		

	}
	
	
	public virtual IEnumerator  LoadLevelW2L2 ()
	{
		PlayerPrefs.SetInt("LevelLength",250);
		PlayerPrefs.SetInt("MaxSpeed",10);
		PlayerPrefs.SetInt("MaxGapX",3);
		PlayerPrefs.SetInt("MaxLives",4);
		PlayerPrefs.SetInt("MaxCollectables",1);
		PlayerPrefs.SetInt("LevelInPlay",22);
		FadeOut();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("level02");
		
	}
	
	
	public virtual IEnumerator  LoadLevelW2L3 ()
	{
		PlayerPrefs.SetInt("LevelLength",500);
		PlayerPrefs.SetInt("MaxSpeed",15);
		PlayerPrefs.SetInt("MaxGapX",7);
		PlayerPrefs.SetInt("MaxLives",4);
		PlayerPrefs.SetInt("MaxCollectables",1);
		PlayerPrefs.SetInt("LevelInPlay",23);
		FadeOut();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("level02");
		
	}
	
	
	/// <summary>
	/// Same values as the matching world 2 loader; only LevelInPlay and the scene, level03, differ.
	/// </summary>
	public virtual IEnumerator  LoadLevelW3L1 ()
	{
		
		
		PlayerPrefs.SetInt("LevelLength",100);
		PlayerPrefs.SetInt("MaxSpeed",5);
		PlayerPrefs.SetInt("MaxGapX",1);
		PlayerPrefs.SetInt("MaxLives",4);
		PlayerPrefs.SetInt("MaxCollectables",1);
		PlayerPrefs.SetInt("LevelInPlay",31);
		FadeOut();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("level03");
		
	}
	
	
	public virtual IEnumerator  LoadLevelW3L2 ()
	{
		PlayerPrefs.SetInt("LevelLength",250);
		PlayerPrefs.SetInt("MaxSpeed",10);
		PlayerPrefs.SetInt("MaxGapX",3);
		PlayerPrefs.SetInt("MaxLives",4);
		PlayerPrefs.SetInt("MaxCollectables",1);
		PlayerPrefs.SetInt("LevelInPlay",32);
		FadeOut();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("level03");
		
	}
	
	
	public virtual IEnumerator  LoadLevelW3L3 ()
	{
		PlayerPrefs.SetInt("LevelLength",500);
		PlayerPrefs.SetInt("MaxSpeed",15);
		PlayerPrefs.SetInt("MaxGapX",7);
		PlayerPrefs.SetInt("MaxLives",4);
		PlayerPrefs.SetInt("MaxCollectables",1);
		PlayerPrefs.SetInt("LevelInPlay",33);
		FadeOut();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("level03");
		
	}


	public virtual void Main ()
	{
	
	}
	
	
}
