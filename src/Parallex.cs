/*
 * Scrolls this object sideways without end as a background layer. OnEnable scales it to fill the
 * main camera's view and records the start position. Update then wraps the offset to one screen
 * width, so the layer jumps back once it has moved a full width.
 */
using UnityEngine;

public class Parallex : MonoBehaviour {

	public float scrollSpeed;
	public int _sortingLayer;

	private float tileSizeX;
	float _worldScreenHeight; 
	float _worldScreenWidth;

	private Vector3 startPosition;

	void OnEnable () {

		// Orthographic size is half the view height. A size of 5 on a 1920x1080 screen gives a
		// height of 10 and a width of 10 / 1080 * 1920 ≈ 17.78 world units.
		_worldScreenHeight = Camera.main.orthographicSize * 2;
		_worldScreenWidth = _worldScreenHeight / Screen.height * Screen.width;

		transform.localScale = new Vector3 (_worldScreenWidth, _worldScreenHeight);
	
		tileSizeX = _worldScreenWidth;
		startPosition = transform.position;
	}

	void Update () {
		// With tileSizeX 10 and scrollSpeed 2, at t = 6 s the value 12 wraps to 2, so x sits 2
		// units left of the start.
		float newPosition = Mathf.Repeat (Time.time * scrollSpeed, tileSizeX);
		// Z is set to the negated layer number, so a higher _sortingLayer sits closer to the
		// camera.
		transform.position = new Vector3((startPosition + Vector3.right * -newPosition).x, (startPosition + Vector3.right * -newPosition).y, -_sortingLayer);
	}
}
