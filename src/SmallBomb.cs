/*
 * Turns a hard hit into an explosion: it plays the bomb sound, fires the Blast animation and
 * enables SelfDestroy so the object is removed after its delay.
 */
using UnityEngine;

public class SmallBomb : MonoBehaviour {

	private SoundController _soundController;

	void Start(){
		_soundController = FindObjectOfType<SoundController> ();
	}

	void OnCollisionEnter2D(Collision2D col){
		// Relative speeds of 2 or less are ignored. Every harder hit replays the sound and the
		// trigger.
		if (col.relativeVelocity.magnitude > 2) {
			_soundController.PlayBomb1 ();
			GetComponent<Animator> ().SetTrigger ("Blast");
			GetComponent<SelfDestroy> ().enabled = true;
		}
	}
}
