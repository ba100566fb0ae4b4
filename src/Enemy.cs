/*
 * Each collision lowers health by its relative speed and is reported to damage listeners; at zero
 * or below, the object is destroyed and destroy listeners are told.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public delegate void OnEnemyDestroyDelegate(GameObject go);
	public static event OnEnemyDestroyDelegate OnEnemyDestroyListener;

	public delegate void OnEnemyDamageDelegate(GameObject go, float damage);
	public static event OnEnemyDamageDelegate OnEnemyDamageListener;

	public float _health = 50;

	void OnCollisionEnter2D(Collision2D col){
		float damage = col.relativeVelocity.magnitude;
		_health = _health - damage;

		if (OnEnemyDamageListener != null) {
			OnEnemyDamageListener (gameObject, damage);
		}

		if (_health <= 0) {
			// Destroy waits for the frame's end, so listeners still get a live object.
			Destroy (gameObject);
			if (OnEnemyDestroyListener != null) {
				OnEnemyDestroyListener (gameObject);
			}
		}
	}
}
