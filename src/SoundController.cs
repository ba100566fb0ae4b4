/*
 * Holds every audio source for the game and outlives scene loads. Callers anywhere reach it
 * through FindObjectOfType and call a Play method. Music and the drum roll check the saved music
 * setting. Every other effect checks the saved sound setting. Each check runs at call time, so a
 * change to a setting applies to the next play without a restart.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	/// <summary>
	/// These sources are assigned in the Inspector. A source left unassigned throws when its Play
	/// method runs with the related setting on.
	/// </summary>
	public AudioSource _music;
	public AudioSource _drumroll;
	public AudioSource _characterPop1;
	public AudioSource _characterPop2;
	public AudioSource _characterPop3;
	public AudioSource _trumpSelected;
	public AudioSource _hillarySelected;
	public AudioSource _canonFire;
	public AudioSource _star1;
	public AudioSource _star2;
	public AudioSource _star3;
	public AudioSource _ting;
	public AudioSource _bestscore;
	public AudioSource _trumpWin;
	public AudioSource _hillaryWin;
	public AudioSource _extraPoint;
	public AudioSource _trumpEntry;
	public AudioSource _hillaryEntry;
	public AudioSource _woodSound1;
	public AudioSource _woodSound2;
	public AudioSource _woodSound3;
	public AudioSource _bomb1;
	public AudioSource _bomb2;
	public AudioSource _bumper;
	public AudioSource _elephant;
	public AudioSource _donkey;

	void Start () {
		// Because this object survives scene changes, the same sources and music keep playing
		// across menus and levels.
		DontDestroyOnLoad (gameObject);
	}

	void Update () {
		
	}

	public void PlayMusic(){
		if (AP_Utilities.GetBool(Globals.KEY_MUSIC)) {
				_music.Play ();
		}
	}

	public void SetMusicVolume(float volume){
		// A volume set while the music is stopped is ignored and is not applied at the next
		// PlayMusic.
		if(_music.isPlaying)
			_music.volume = volume;
	}

	public void PlayDrumRoll(){
		if (AP_Utilities.GetBool(Globals.KEY_MUSIC)) {
			_drumroll.Play ();
		}
	}

	public void StopMusic(){
		if (_music.isPlaying) {
			_music.Stop ();
		}
	}

	public void PlayCharacterPop(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			// The integer overload of Random.Range excludes its maximum, so the result is 0, 1 or
			// 2 with equal odds, one per case. A fourth clip would need the maximum raised to 4.
			int randomValue = Random.Range (0, 3);
			switch (randomValue) {
			case 0:
				_characterPop1.Play ();
				break;
			case 1:
				_characterPop2.Play ();
				break;
			case 2:
				_characterPop3.Play ();
				break;
			}
		}
	}

	public void PlayTrumpSelected(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			// AudioSource.Play restarts a source that is already playing, so quick repeated calls
			// cut off the earlier sound rather than layering it.
			_trumpSelected.Play ();
		}
	}

	public void PlayHillarySelected(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_hillarySelected.Play ();
		}
	}

	public void PlayCanonFire(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_canonFire.Play ();
		}
	}

	public void PlayStar1(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_star1.Play ();
		}
	}

	public void PlayStar2(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_star2.Play ();
		}
	}

	public void PlayStar3(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_star3.Play ();
		}
	}

	public void PlayTing(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_ting.Play ();
		}
	}

	public void PlayBestScore(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_bestscore.Play ();
		}
	}

	public void PlayTrumpWin(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_elephant.Play ();
		}
	}

	public void PlayHillaryWin(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_donkey.Play ();
		}
	}

	public void PlayExtraPoints(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_extraPoint.Play ();
		}
	}

	public void PlayTrumpEntry(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_trumpEntry.Play ();
		}
	}

	public void PlayHillaryEntry(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_hillaryEntry.Play ();
		}
	}

	public void PlayWoodDestroyed(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			// Works like PlayCharacterPop: it picks one of three sources at random so repeated
			// breaks do not sound the same.
			int randomValue = Random.Range (0, 3);
			switch (randomValue) {
			case 0:
				_woodSound1.Play ();
				break;
			case 1:
				_woodSound2.Play ();
				break;
			case 2:
				_woodSound3.Play ();
				break;
			}
		}
	}

	public void PlayBomb1(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			// SmallBomb calls this on a hard impact.
			_bomb1.Play ();
		}
	}

	public void PlayBomb2(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_bomb2.Play ();
		}
	}

	public void PlayBumper(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_bumper.Play ();
		}
	}

	public void PlayElephant(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_elephant.Play ();
		}
	}

	public void PlayDonkey(){
		if (AP_Utilities.GetBool (Globals.KEY_SOUND)) {
			_donkey.Play ();
		}
	}
}
