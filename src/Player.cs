/*
 * Tracks a launched body's health against impact speeds. It removes the body with a puff effect on
 * a hit with the Boundary tag, when health drops below zero, or 8 seconds after PlayerLaunched
 * starts. It raises a static event when destroyed.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {

	public delegate void OnPlayerDestroyDelegate();
	public static event OnPlayerDestroyDelegate OnPlayerDestroyListener;

	public GameObject _prefabPuff;

	public float _health = 50;

	void OnCollisionEnter2D(Collision2D col){
		// From 50, impacts of 30 and then 25 leave 20 and then -5. Only the second impact destroys
		// the body, because exactly 0 does not pass the check.
		_health = _health - col.relativeVelocity.magnitude;

		if (col.gameObject.tag == "Boundary" || _health < 0) {            
			Instantiate (_prefabPuff, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Unity also calls OnDestroy on scene unload, so listeners hear this event whenever the object
	/// goes away, not only on a crash.
	/// </summary>
	void OnDestroy(){        
		if (OnPlayerDestroyListener != null) {
			OnPlayerDestroyListener ();
		}
	}

	public IEnumerator PlayerLaunched(){
		// Callers start this with StartCoroutine after a launch. It forces removal if nothing else
		// has done so within 8 seconds.
		yield return new WaitForSeconds (8);
			try{
			if(gameObject != null){
			Instantiate (_prefabPuff, transform.position, Quaternion.identity);
			Destroy (gameObject);
			}
		}catch(MissingReferenceException){

		}
	}
}
