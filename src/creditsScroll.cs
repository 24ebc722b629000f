/*
 * Loops a credits scroll. Each cycle starts at y 0.46, waits 2 seconds, then rises linearly to y 8
 * over 35 seconds and restarts just below 8.
 */
using UnityEngine;

[System.Serializable]
public class creditsScroll : MonoBehaviour
{

	public void Update() {
		if(transform.position.y > 7.9999f) {
			Scroll();
		}
	}

	public void Scroll () {
		float posY = 0.46f;
		Vector3 newPos = transform.position;
		newPos.y = posY;
		transform.position = newPos;

		iTween.MoveTo(gameObject, iTween.Hash("y", 8, "delay", 2, "time", 35, "easetype", "linear"));
		
	}

	public void OnEnable() {

		Scroll();
	}

	public void OnDisable() {
		iTween.Stop();
	}
}
