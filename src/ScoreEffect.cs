/*
 * Makes a score label fade out while drifting upward. Start reads the Text component, starts the
 * fade coroutine and starts an iTween move.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScoreEffect : MonoBehaviour {

	private Text _text;

	// Use this for initialization
	void Start () {	
		_text = GetComponent<Text> ();
		StartCoroutine ("Fadeout");
		MoveUp ();
	}

	IEnumerator Fadeout() {
		// Each step removes 0.01 alpha, so full opacity needs 100 steps. Waits round up to whole
		// frames, so the fade lasts at least one second.
		while(_text.color.a > 0.0f) {
			yield return new WaitForSeconds(.01f);
			Color c = _text.color;
			c.a -= .01f;
			_text.color = c;
		}
	}

	void MoveUp(){
		Hashtable ht = new Hashtable();
		ht.Add("time",10f);
		ht.Add("y",transform.position.y+10f);
		ht.Add("easetype",iTween.EaseType.linear);
		// The label moves up 10 units over 10 seconds at a constant speed.
		iTween.MoveTo(gameObject,ht);

	}
}
