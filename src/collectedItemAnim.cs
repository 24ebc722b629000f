/*
 * Runs the collection screen and its ending sequence. CollectionScreenShowing resets the item
 * visuals and checks all nine saved item flags. If every flag is set, it arms the button and
 * advances the caption. CastTheSpell then plays timed captions, cat feeding, cutscenes and a
 * credits scroll. An iTween completion callback ends in BackToTitle, which returns to the main
 * menu. The textCount index is shared state across these methods, and it steps through the texts
 * array.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class collectedItemAnim : MonoBehaviour
{
	public GameObject[] hideItems;
	public GameObject[] showItems;
	public GameObject[] texts;
	public GameObject fallEffect;
	public GameObject[] cats;
	public GameObject collectionScreen;
	public GameObject cut2;
	public GameObject cut3;
	public GameObject cut3Caption;
	public GameObject catCreditsHolder;
	public GameObject catCredits;
	public bool collectedAll;
	public GameObject button;
	public bool startedPlaying;
	public int textCount;
	public float effectsVol = 1;
	public GameObject background;

	public void OnEnable() {

	}

	public void CollectionScreenShowing () {

		// textCount starts at 0 here. On the all-collected path it climbs to 1 in AllItems, then
		// to 4 in CastTheSpell, so texts needs at least five entries.
		textCount = 0;
		
		foreach(GameObject go in hideItems) {
			go.SetActive(true);
		}
		
		foreach(GameObject go in showItems) {
			go.SetActive(false);
		}

		//are all the items unlocked yet? 
			if(PlayerPrefs.GetInt("banana1") == 1 &&
			   PlayerPrefs.GetInt("banana2") == 1 &&
			   PlayerPrefs.GetInt("banana3") == 1 &&
			   PlayerPrefs.GetInt("fish1") == 1 &&
			   PlayerPrefs.GetInt("fish2") == 1 &&
			   PlayerPrefs.GetInt("fish3") == 1 &&
			   PlayerPrefs.GetInt("tako1") == 1 &&
			   PlayerPrefs.GetInt("tako2") == 1 &&
			   PlayerPrefs.GetInt("tako3") == 1) {
				AllItems();
			} else {
				textCount = 0;
				texts[textCount].SetActive(true);
			}

			if(PlayerPrefs.GetInt("GameMute") == 1) {
				effectsVol = 0;
				Debug.Log("mute is on");
			}

	}

	public void AllItems () {
		collectedAll = true;
		button.SetActive(true);
		// Hides caption 0 and shows caption 1. This assumes textCount is still 0 from
		// CollectionScreenShowing.
		texts[textCount].SetActive(false);
		textCount++;
		texts[textCount].SetActive(true);

	}

	public void FeedingTime (bool feedingTime) {
		foreach(GameObject cat in cats) {
			// Every entry in cats must carry a moveCats component, because the cast result is used
			// without a check.
			moveCats catScript = (moveCats)cat.gameObject.GetComponent("moveCats");

			if(feedingTime) {
				catScript.feeding = true;
			} else {
				catScript.feeding = false;
			}
		}
	}

	public System.Collections.IEnumerator CastTheSpell () {
		// The button is hidden on every call. The sequence itself runs only once everything is
		// collected, and startedPlaying stops a second run, since nothing here resets it.
		button.SetActive(false);

		if(collectedAll && startedPlaying == false) {

			foreach(GameObject go in hideItems) {
				go.SetActive(false);
			}

			foreach(GameObject go in showItems) {
				go.SetActive(true);
			}

			startedPlaying = true;
		

			// Walks captions 1 to 4. Each one shows for 2 seconds with a 1-second gap, and the
			// cats feed only while the last caption is up.
			texts[textCount].SetActive(false);
			textCount++;
			texts[textCount].SetActive(true);
			yield return new WaitForSeconds(2);
			texts[textCount].SetActive(false);
			yield return new WaitForSeconds(1);
			textCount++;
			texts[textCount].SetActive(true);
			yield return new WaitForSeconds(2);
			texts[textCount].SetActive(false);
			FeedingTime(true);
			yield return new WaitForSeconds(1);
			textCount++;
			texts[textCount].SetActive(true);
			yield return new WaitForSeconds(2);
			texts[textCount].SetActive(false);
			FeedingTime(false);

			textCount = 0;

			collectionScreen.SetActive(false);
			//play cut 2 cutscene
			cut2.SetActive(true);
			fallEffect.SetActive(true);
			background.SetActive(false);
			yield return new WaitForSeconds(2);
			cut2.SetActive(false);
			cut3.SetActive(true);
			cut3Caption.SetActive(true);
			yield return new WaitForSeconds(2);
			cut3Caption.SetActive(false);
			yield return new WaitForSeconds(1);

			tk2dCameraAnchor script = (tk2dCameraAnchor)cut3.GetComponentInChildren(typeof(tk2dCameraAnchor));
			// The anchor is switched off while cut3 is tweened. It is switched back on only after
			// cut3 has been put back at the origin.
			script.enabled = false;
			catCredits.SetActive(true);
			// Over the same 5 linear seconds, the credits holder rises from -2.42995 to 0 while
			// cut3 moves to y 2.42995.
			catCreditsHolder.transform.position = new Vector3(0,-2.42995f,0);
			iTween.MoveTo(cut3, iTween.Hash("y", 2.42995f, "delay", 0, "time", 5, "easetype", "linear"));
			iTween.MoveTo(catCreditsHolder, iTween.Hash("y", 0, "delay", 0, "time", 5, "easetype", "linear"));
			yield return new WaitForSeconds(5);
			script.enabled = true;
			cut3.transform.position = new Vector3(0,0,0);
			cut3.SetActive(false);
			yield return new WaitForSeconds(2);

			// After this 20-second rise to y 5.4, iTween calls BackToTitle by name on this object.
			// The coroutine itself ends here.
			iTween.MoveTo(catCreditsHolder, iTween.Hash("y", 5.4f, "delay", 0, "time", 20, "easetype", "linear", "onComplete", "BackToTitle", "onCompleteTarget", gameObject));
			//backto title when finished
		}
	}

	public void BackToTitle () {
		catCredits.SetActive(false);
		// Puts the holder back at its start height and stores skipIntro as 1 before loading the
		// main menu.
		catCreditsHolder.transform.position = new Vector3(0,-2.42995f,0);
		background.SetActive(true);
		PlayerPrefs.SetInt("skipIntro", 1);
		Application.LoadLevel("mainMenu");

	}
}
