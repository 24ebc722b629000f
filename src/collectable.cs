/*
 * Pickup that reacts when any collider enters its trigger. It passes its object name to the shared
 * event component, plays the item sound and destroys its own object.
 */
using UnityEngine;

[System.Serializable]
public class collectable : MonoBehaviour
{
	private logicEvents logicEvents;
	private gameSounds gameSounds;
	
	public void Awake () {
		GameObject g = GameObject.Find("script helper");
		logicEvents = (logicEvents)g.GetComponent("logicEvents");

		g = GameObject.Find("Main Camera");
		gameSounds = (gameSounds)g.GetComponent("gameSounds");
	}
	
	public void OnTriggerEnter (Collider other) {
		Collect();
	}

	public void Collect () {
		Debug.Log( "collected: "+transform.name ) ;
		logicEvents.Collected(transform.name);
		gameSounds.ItemGet();
		Destroy (transform.gameObject);
	}
}
