/*
 * Shows or hides a collectible at load according to a saved PlayerPrefs flag named after the
 * object, so only items already saved as collected stay visible.
 */
using UnityEngine;

[System.Serializable]
public class collected : MonoBehaviour
{

	public string collectableName;


	public void Awake() {
		// The object name doubles as the PlayerPrefs key. Only the nine names tested below are
		// handled, and any other name leaves the active state as it was.
		collectableName = name;

		
		if(collectableName == "banana1") {
			// GetInt returns 0 for a key that was never saved. For example, an object named
			// "fish2" with no saved value, or a value of 0, is deactivated, and it shows only once
			// the key holds 1.
			if(PlayerPrefs.GetInt("banana1") == 1) {
				gameObject.SetActive(true);
			} else {
				gameObject.SetActive(false);
			}
		}
		
		if(collectableName == "banana2") {
			if(PlayerPrefs.GetInt("banana2") == 1) {
				gameObject.SetActive(true);
			} else {
				gameObject.SetActive(false);
			}
		}
		
		if(collectableName == "banana3") {
			if(PlayerPrefs.GetInt("banana3") == 1) {
				gameObject.SetActive(true);
			} else {
				gameObject.SetActive(false);
			}
		}
		
		if(collectableName == "fish1") {
			if(PlayerPrefs.GetInt("fish1") == 1) {
				gameObject.SetActive(true);
			} else {
				gameObject.SetActive(false);
			}
		}
		
		if(collectableName == "fish2") {
			if(PlayerPrefs.GetInt("fish2") == 1) {
				gameObject.SetActive(true);
			} else {
				gameObject.SetActive(false);
			}
		}
		
		if(collectableName == "fish3") {
			if(PlayerPrefs.GetInt("fish3") == 1) {
				gameObject.SetActive(true);
			} else {
				gameObject.SetActive(false);
			}
		}
		
		if(collectableName == "tako1") {
			if(PlayerPrefs.GetInt("tako1") == 1) {
				gameObject.SetActive(true);
			} else {
				gameObject.SetActive(false);
			}
		}
		
		if(collectableName == "tako2") {
			if(PlayerPrefs.GetInt("tako2") == 1) {
				gameObject.SetActive(true);
			} else {
				gameObject.SetActive(false);
			}
		}
		
		if(collectableName == "tako3") {
			if(PlayerPrefs.GetInt("tako3") == 1) {
				gameObject.SetActive(true);
			} else {
				gameObject.SetActive(false);
			}
		}

	}
}
