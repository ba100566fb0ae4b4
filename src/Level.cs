/*
 * Holds one level's progress as serializable public fields; the parameterless constructor leaves
 * both flags false and both counts zero.
 */
using System;

[System.Serializable]
public class Level {
					
	public bool _isCleared = false;
	public bool _isLocked = false;
	
	public int _starsCollected = 0;
	public int _highscore = 0;
	
	public Level(bool isCleared, bool isLocked, int starsCollected, int highscore) {
		this._isCleared = isCleared;
		this._isLocked = isLocked;
		
		this._starsCollected = starsCollected;
		this._highscore = highscore;
	}
		
	public Level() {}
}
