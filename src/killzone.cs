/*
 * Trigger volume: any collider entering it starts the Fell coroutine on the shared event
 * component.
 */
using UnityEngine;

[System.Serializable]
public class killzone : MonoBehaviour
{
	private logicEvents logic;
	
	public void Awake() {

		GameObject g = GameObject.Find("script helper");
		logic = (logicEvents)g.GetComponent("logicEvents");

	}
	
	public void OnTriggerEnter (Collider other) {
		StartCoroutine(logic.Fell());
	}
}
