/*
 * Each time it is enabled, shows the Japanese or the English object based on a saved preference.
 */
using UnityEngine;

public class languageAssetSwitcher : MonoBehaviour {
	
	public GameObject JapaneseAsset;
	public GameObject EnglishAsset;

public void OnEnable () {

	// Only a stored 1 picks Japanese, and a missing key reads as 0.
	if(PlayerPrefs.GetInt("Japanese")==1){
		JapaneseAsset.SetActive(true);
		EnglishAsset.SetActive(false);
	}else{
		JapaneseAsset.SetActive(false);
		EnglishAsset.SetActive(true);
	}
}
}
