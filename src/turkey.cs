/*
 * A goal object: any trigger entry completes the level through logicEvents, adds 500 points, and
 * destroys the goal one frame later.
 */
using UnityEngine;
using System.Collections;

public class turkey : MonoBehaviour {

    logicEvents logicEvents;
    gameSettings gameSettings;
	
	public void Awake()
    {
        // Both components are taken from the "script helper" object.
        GameObject gameObj = GameObject.Find("script helper");
        gameSettings = (gameSettings)gameObj.GetComponent("gameSettings");
        logicEvents = (logicEvents)gameObj.GetComponent("logicEvents");
    }
	
	public void OnTriggerEnter(Collider other)
    {
        StartCoroutine(ReachGoal());
    }

    public IEnumerator ReachGoal()
    {
        logicEvents.LevelComplete();
        gameSettings.score = gameSettings.score + 500;


        yield return null;
        Destroy(gameObject);
    }
     
}
