/*
 * A pickup that adds one star and 50 points on any trigger entry, plays the star sound, and
 * removes itself one frame later.
 */
using UnityEngine;
using System.Collections;

public class star : MonoBehaviour {

    gameSettings gameSettings;
    gameSounds gameSounds;
	
	public void Awake()
    {
        // Looks up the shared settings and sound components that OnTriggerEnter uses.
        GameObject gameObj = GameObject.Find("script helper");
        gameSettings = (gameSettings)gameObj.GetComponent("gameSettings");

        gameObj = GameObject.Find("Main Camera");
        gameSounds = (gameSounds)gameObj.GetComponent("gameSounds");

    }
	
	public IEnumerator OnTriggerEnter(Collider other)
    {
        gameSettings.stars = gameSettings.stars + 1;
        gameSettings.score = gameSettings.score + 50;

        gameSounds.Star();

        yield return null;
        Destroy(gameObject);
    }

        
}
