/*
 * Destroys its GameObject _delay seconds after Start runs, which is the first time the component
 * is enabled.
 */
using UnityEngine;
using System.Collections;

public class SelfDestroy : MonoBehaviour {

	public float _delay = 2;

	IEnumerator Start() {
		yield return new WaitForSeconds (_delay);
		Destroy (gameObject);
	}
}
