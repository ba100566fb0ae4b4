/*
 * Runs one level: aiming, firing three characters from a cannon, a three-step tutorial, scoring,
 * saving the level record, and the win and lose screens. Start brings the first character into the
 * cannon and begins the tutorial. From then on Update redraws a dotted aim path each frame, and
 * Shoot launches the loaded character and loads the next one. Static enemy and player events feed
 * OnEnemyDestroyed, OnEnemyDamage and OnPlayerDestroyed, which update the score and start the
 * game-over coroutines. Globals.READY_TO_SHOOT and Globals.TUTORIAL_IN_PROGRESS are shared static
 * flags that gate firing across these methods.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using Facebook.Unity;
using System;

public class GameplayController1_H : MonoBehaviour {

    [SerializeField]
    public GameObject _canvas;
    [SerializeField]
	public GameObject _hillary1;
    [SerializeField]
	public GameObject _hillary2;
    [SerializeField]
	public GameObject _hillary3;
    [SerializeField]
	public GameObject _goodguys;
    [SerializeField]
	public GameObject _dotPrefab;
    [SerializeField]
	public GameObject _cannon;
    [SerializeField]
	public GameObject _gameover;
	public GameObject _gameoverFailed;
    [SerializeField]
	public GameObject _3stars;
    [SerializeField]
	public GameObject _2stars;
    [SerializeField]
	public GameObject _1stars;
	public GameObject _textEffectPrefab;
	public GameObject _prefabSmoke1;
	public GameObject _pauseBoard;
    [SerializeField]
	public GameObject _hand;
	public GameObject _tutCanon;
	public GameObject _tutSlider;
	public GameObject _tutFireButton;
	public GameObject _tutYouAreReady;
    public GameObject _btnShare;
   
    [SerializeField]
	public Animator _animCanon;

    [SerializeField]
	public Slider _forceSlider;

    [SerializeField]
	public Text _scoreText;
    [SerializeField]
	public Text _highscoreText;

    [SerializeField]
	public Text _gameoverScore;
    [SerializeField]
	public Text _gameoverHighscore;

    /// <summary>
    /// Fifteen sampled positions along the predicted flight path, one dot per sample; the dot array
    /// in Start is sized from this length.
    /// </summary>
    private Vector2[] _projectilePoints = new Vector2[15];
	private GameObject[] _dottedTrajectory;
	private GameObject _activeCharacter;
	private Animator _animHillary1;
    private Animator _animHillary2;
    private Animator _animHillary3;

	private Vector3 _shootDirection = new Vector3();
    /// <summary>
    /// Time step in seconds between samples, so the fifteen samples cover dt from 0 to 0.7 s.
    /// </summary>
    private float _time = 0.05f;
    private float g = 9.81f;
    /// <summary>
    /// Launch speed multiplier. It is negative, so the velocity points opposite to _shootDirection.
    /// The slider is set to this starting value in Start, and ForceSlider overwrites it later.
    /// </summary>
    private float _force = -15f;
	/// <summary>
	/// Counts Trump-tagged enemies still standing; the level is won when it reaches zero while a
	/// character is alive.
	/// </summary>
	private int _numberOfEnemies = 1;
	/// <summary>
	/// Characters not yet fired. Shoot decrements it, and GameOverCoroutine pays a bonus for each
	/// one left.
	/// </summary>
	private int _numberOfPlayers = 3;
    /// <summary>
    /// Characters not yet destroyed, which is separate from the count fired; the lose screen starts
    /// when it reaches zero.
    /// </summary>
    private int _numberOfPlayersAlive = 3;

	private int _score = 0;
    private int _highscore;

    private bool _shouldUpdateProjectile = false;
	private bool _isGameActive = true;

    private SoundController _soundController;
 
    private XMLUtils _xmlUtils;
 
    /// <summary>
    /// Argument table reused for every tutorial-hand tween; the later tutorial steps clear it
    /// before refilling it.
    /// </summary>
    private Hashtable _tutTable = new Hashtable();

    /// <summary>
    /// The listeners are static events reached through their class names, so they are removed again
    /// in OnDisable. Otherwise a reloaded scene would keep calling handlers on the old, destroyed
    /// controller.
    /// </summary>
    void OnEnable() {
        Enemy.OnEnemyDestroyListener += OnEnemyDestroyed;
        Enemy.OnEnemyDamageListener += OnEnemyDamage;
        Player.OnPlayerDestroyListener += OnPlayerDestroyed;
		Cannon.OnCanonTutorialCompleteListener += ShowSliderTurotial;
	}

	void OnDisable() {
        Enemy.OnEnemyDestroyListener -= OnEnemyDestroyed;
        Enemy.OnEnemyDamageListener -= OnEnemyDamage;
        Player.OnPlayerDestroyListener -= OnPlayerDestroyed;
		Cannon.OnCanonTutorialCompleteListener -= ShowSliderTurotial;
	}

	IEnumerator Start() {
        // The flag is static and outlives the last scene, so firing waits for this one's character.
        Globals.READY_TO_SHOOT = false;

        // On iPad the two layout roots are shifted horizontally; this needs GameObjects named
        // exactly "Elements" and "Badguys" in the scene.
        if (SystemInfo.deviceModel.Contains("iPad")) {
            GameObject elements = GameObject.Find("Elements");
            Vector3 ePos = elements.transform.localPosition;
            ePos.x = 0f;
            elements.transform.localPosition = ePos;

            GameObject badguys = GameObject.Find("Badguys");
            Vector3 bPos = badguys.transform.localPosition;
            bPos.x = 4.5f;
            badguys.transform.localPosition = bPos;
        }

        _dottedTrajectory = new GameObject[_projectilePoints.Length];
        _forceSlider.value = _force;
        _xmlUtils = FindObjectOfType<XMLUtils>();
        _soundController = FindObjectOfType<SoundController>();
        _soundController.SetMusicVolume(0.15f);

        // Reads the stored level record only to show the current best score before play starts.
        Level l1 = (Level)_xmlUtils.DeserializeObject(_xmlUtils.LoadXML(Globals.KEY_LEVEL_1_HILLARY));
        _highscore = l1._highscore;
        _highscoreText.text = _highscore.ToString();

        _animHillary1 = _hillary1.GetComponent<Animator>();
        _animHillary2 = _hillary2.GetComponent<Animator>();
        _animHillary3 = _hillary3.GetComponent<Animator>();

        _animHillary1.SetTrigger("Getin1");
        _animHillary2.SetTrigger("Getin2");
        _animHillary3.SetTrigger("Getin3");

        // The first character gets its cannon trigger 0.5 s after all three entry triggers fire.
        // After another 2 s its Animator is turned off and it is reparented, the same steps
        // ResumeProjection repeats for later characters.
        yield return new WaitForSeconds(0.5f);
        _animHillary1.SetTrigger("Getincanon1");

        yield return new WaitForSeconds(2f);
        _animHillary1.enabled = false;
		_hillary1.transform.parent = _goodguys.transform;

		_activeCharacter = _hillary1;
		// Aim direction is the unit vector from the world origin to the loaded character, so with
		// a negative force the shot heads back toward the origin.
		_shootDirection = Vector3.Normalize(_hillary1.transform.position);
        _shouldUpdateProjectile = true;

        Globals.READY_TO_SHOOT = true;
        Globals.TUTORIAL_IN_PROGRESS = true;



        ShowCanonTurotial();

        if (FB.IsLoggedIn) {
            _btnShare.SetActive(true);
        }

    }

    /// <summary>
    /// Escape toggles pause based on Time.timeScale, which only OnPause and OnUnpause set to 0 or
    /// 1.
    /// </summary>
    void Update(){

        if(_shouldUpdateProjectile){
            CreateNewLinesFrom(_activeCharacter);
            DrawAndUpdateLines ();
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (Time.timeScale == 1) {
                OnPause();
            } else if (Time.timeScale == 0) {
                OnUnpause();
            }
        }
        
    }

	/// <summary>
	/// Standard projectile formula with no drag: x = x0 + vx*dt and y = y0 + vy*dt - g*dt²/2. For
	/// example, direction (0.6, 0.8) and force -15 give vx = -9 and vy = -12. At i = 2 (dt = 0.1)
	/// the point is offset by (-0.9, -1.249).
	/// </summary>
	private void CreateNewLinesFrom(GameObject go){
		float _newVelocityX = _shootDirection.x * _force;
		float _newVelocityY = _shootDirection.y * _force;

        for (int i = 0; i < _projectilePoints.Length; i++) {
			float dt = i * _time; 

			_projectilePoints[i] = new Vector2(
				go.transform.position.x + _newVelocityX * dt, 
				go.transform.position.y + _newVelocityY * dt - (g * dt*dt) / 2.0f);
		}
	}

    /// <summary>
    /// Rebuilds every dot each frame: the previous frame's dots are destroyed and fifteen new ones
    /// are instantiated at z = 10.
    /// </summary>
    private void DrawAndUpdateLines() {
        foreach (GameObject go in _dottedTrajectory) {
            Destroy(go);
        }

        for (int i = 0; i < _projectilePoints.Length; i++) {
			_dottedTrajectory[i] = Instantiate(_dotPrefab, 
				new Vector3(_projectilePoints[i].x, _projectilePoints[i].y, 10), 
				Quaternion.identity);
        }
	}

	/// <summary>
	/// UI fire handler. It does nothing while the next character is not ready, for example during
	/// the 2 s ResumeProjection wait or after the level is won.
	/// </summary>
	public void Shoot(){

		if (!Globals.READY_TO_SHOOT) {
			return;
		}

        // The first press with the fire-button hint showing ends the tutorial, and that press fires.
        // Every earlier press while the tutorial is still running is ignored.
        if (Globals.TUTORIAL_IN_PROGRESS && _tutFireButton.activeSelf) {
            Globals.TUTORIAL_IN_PROGRESS = false;
            _hand.SetActive(false);
			_tutFireButton.SetActive(false);
			_tutYouAreReady.SetActive(true);
        }

        if (Globals.TUTORIAL_IN_PROGRESS) {
            return;
        }

        // Once firing is allowed, READY_TO_SHOOT and aiming are switched off right away so
        // repeated presses cannot launch again until ResumeProjection restores them.
        _soundController.PlayCanonFire();

        Globals.READY_TO_SHOOT = false;
        _shouldUpdateProjectile = false;
		Instantiate(_prefabSmoke1);

        // Releases the character to physics: it becomes dynamic, its constraints are cleared, it
        // gets the same velocity the aim path used, and it is detached from the cannon.
        Rigidbody2D r2d = _activeCharacter.GetComponent<Rigidbody2D>();
        r2d.isKinematic = false;
        r2d.constraints = RigidbodyConstraints2D.None;
        r2d.velocity = _shootDirection * _force;
		_activeCharacter.transform.parent = null;

		if(_activeCharacter != null){
			StartCoroutine(_activeCharacter.GetComponent<Player>().PlayerLaunched());
		}

		_numberOfPlayers -= 1;

		_animCanon.SetTrigger("Recoil");
		// After the decrement, 2 or 1 means a character is still waiting, so it becomes the active
		// one and the cannon rotation tweens back to zero. With 0 left, _activeCharacter stays the
		// launched one.
		switch(_numberOfPlayers){
		case 2:
			
			_activeCharacter = _hillary2;
			RevertCanon();
			_animHillary2.SetTrigger("Getincanon2");
            _soundController.PlayHillaryEntry();
            break;
		case 1:
			_activeCharacter = _hillary3;
			RevertCanon();
			_animHillary3.SetTrigger("Getincanon3");
            _soundController.PlayHillaryEntry();
            break;

		case 0:
			break;

		default:
			break;


		}
		_shootDirection = Vector3.Normalize(_activeCharacter.transform.position);
	
        // Started by name so it runs on the coroutine scheduler. After its 2 s delay, firing and
        // aiming resume only while characters remain and the game is not won.
        StartCoroutine("ResumeProjection");	
	}

	/// <summary>
	/// Reads the slider directly rather than the passed value. The first drag during the tutorial
	/// moves the hint on to the fire button.
	/// </summary>
	public void ForceSlider(float value){
		_force = _forceSlider.value;

        if (Globals.TUTORIAL_IN_PROGRESS) {
            ShowFireButtonTurotial();
        }
	}

    /// <summary>
    /// A lost character only triggers the lose screen when none remain alive and the level has not
    /// already been won; the screen appears after a 5 s delay.
    /// </summary>
    private void OnPlayerDestroyed() {
        print("Player destroyed");

        _numberOfPlayersAlive -= 1;

        if (_numberOfPlayersAlive <= 0 && _isGameActive) {
            StartCoroutine("ShowGameoverFailed");
        }
    }

    IEnumerator ShowGameoverFailed() {
        yield return new WaitForSeconds(5f);
        _gameoverFailed.SetActive(true);
        _soundController.PlayTrumpWin();
    }

    /// <summary>
    /// Only objects tagged "Trump" count toward the win. Each one adds 5000 points. The win path
    /// stops firing, marks the game inactive, and starts GameOverCoroutine.
    /// </summary>
    void OnEnemyDestroyed(GameObject go) {
		if(go.tag == "Trump"){
			print("Enemy destroyed");

			_numberOfEnemies -= 1;
			UpdateScore(5000, go.transform.position, Color.green);
			if(_numberOfEnemies <= 0 && _numberOfPlayersAlive > 0){
				Globals.READY_TO_SHOOT = false;
				_isGameActive = false;
				StartCoroutine("GameOverCoroutine");
			}

		}
	}

	void OnEnemyDamage(GameObject go, float damage) {
		// The cast binds to damage before the multiply. For example, damage 2.7 gives 2 * 101 =
		// 202 points, and any damage below 1 gives 0, so nothing is scored.
		int d = (int) damage * 101;
		if(d > 0){
			UpdateScore(d, go.transform.position, Color.white);
		}
	}

	IEnumerator ResumeProjection(){
		yield return new WaitForSeconds(2f);

		if(_numberOfPlayers > 0 && _isGameActive){
			Globals.READY_TO_SHOOT = true;
			_shouldUpdateProjectile = true;
		}

		// Does the same handover Start did for the first character: it turns off the Animator that
		// ran the cannon entry and parents the character under _goodguys.
		if(_activeCharacter != null && _numberOfPlayers > 0){
			_activeCharacter.GetComponent<Animator> ().enabled = false;
			_activeCharacter.transform.parent = _goodguys.transform;
		}


	}

	/// <summary>
	/// Tweens the cannon's z rotation back to 0 over 0.2 s so the next character starts from a
	/// level barrel.
	/// </summary>
	private void RevertCanon(){
		Hashtable iTweenArgs = new Hashtable();
		iTweenArgs.Add("z",0);
		iTweenArgs.Add("time",0.2f);
		iTweenArgs.Add("easetype",iTween.EaseType.easeOutElastic);
		iTween.RotateTo(_cannon,iTweenArgs);
	}

	/// <summary>
	/// The win sequence waits 3 s, then adds 10000 for each unfired character (two when two remain,
	/// one when one remains). These bonuses count toward the stars and the saved best.
	/// </summary>
	IEnumerator GameOverCoroutine(){
        yield return new WaitForSeconds(3f);

        switch (_numberOfPlayers) {
            case 2:
                UpdateScore(10000, _hillary2.transform.position, Color.red);
                _soundController.PlayExtraPoints();

                yield return new WaitForSeconds(1f);
                UpdateScore(10000, _hillary3.transform.position, Color.red);
                _soundController.PlayExtraPoints();

                yield return new WaitForSeconds(1f);
                _gameover.SetActive(true);
                break;
            case 1:
                UpdateScore(10000, _hillary3.transform.position, Color.red);
                _soundController.PlayExtraPoints();

                yield return new WaitForSeconds(1f);
                _gameover.SetActive(true);
                break;
            case 0:
                _gameover.SetActive(true);
                break;
            default:
                break;
        }

        _soundController.PlayHillaryWin();

        // Stars from the final score: at least LEVEL_1_3_STARS_SCORE gives 3, at least
        // LEVEL_1_2_STARS_SCORE gives 2, otherwise 1.
        int numberOfStarsCollected = 1;
        if (_score >= Globals.LEVEL_1_3_STARS_SCORE) {
            numberOfStarsCollected = 3;

        } else if (_score >= Globals.LEVEL_1_2_STARS_SCORE) {
            numberOfStarsCollected = 2;
        }

        Level l1 = (Level) _xmlUtils.DeserializeObject( _xmlUtils.LoadXML(Globals.KEY_LEVEL_1_HILLARY) );
        Level l2 = (Level) _xmlUtils.DeserializeObject( _xmlUtils.LoadXML(Globals.KEY_LEVEL_2_HILLARY) );

        int currentHighscore = l1._highscore;
        // The record is only written when this run beats the stored best. That write saves the
        // score and stars, marks this level cleared, and also marks level 2 cleared. A run that
        // does not beat the best saves nothing.
        if (_score > currentHighscore) {
            l1._highscore = _score;
            l1._starsCollected = numberOfStarsCollected;
            l1._isCleared = true;
            _xmlUtils.CreateXML(Globals.KEY_LEVEL_1_HILLARY, _xmlUtils.SerializeObject(l1));

            l2._isCleared = true;
            _xmlUtils.CreateXML(Globals.KEY_LEVEL_2_HILLARY, _xmlUtils.SerializeObject(l2));

            _highscore = _score;
            _highscoreText.text = _highscore.ToString();
        }


        yield return new WaitForSeconds(2f);

        // Reveals the stars one per second by swapping the 1-, 2- and 3-star objects, so only the
        // highest one reached stays active.
        if (_score >= Globals.LEVEL_1_3_STARS_SCORE) {
            numberOfStarsCollected = 3;
            _soundController.PlayStar1();
            _1stars.SetActive(true);

            yield return new WaitForSeconds(1f);
            _soundController.PlayStar2();
            _1stars.SetActive(false);
            _2stars.SetActive(true);

            yield return new WaitForSeconds(1f);
            _soundController.PlayStar3();
            _2stars.SetActive(false);
            _3stars.SetActive(true);


        } else if (_score >= Globals.LEVEL_1_2_STARS_SCORE) {
            numberOfStarsCollected = 2;
            _soundController.PlayStar1();
            _1stars.SetActive(true);

            yield return new WaitForSeconds(1f);
            _soundController.PlayStar2();
            _1stars.SetActive(false);
            _2stars.SetActive(true);
        } else {
            numberOfStarsCollected = 1;
            _soundController.PlayStar1();
            _1stars.SetActive(true);
        }

        StartCoroutine( "ShowGameOverScore" );

    }

	/// <summary>
	/// Spawns a floating score label under the canvas at the given world position, at 0.3 scale, in
	/// the given color, and adds the points to the running total.
	/// </summary>
	void UpdateScore(int s, Vector3 position, Color c){

		GameObject g = Instantiate(_textEffectPrefab, position, Quaternion.identity);
		g.transform.parent = _canvas.transform;
		g.transform.localScale = Vector3.one * 0.3f;

        g.GetComponent<Text>().text = s.ToString();
        g.GetComponent<Text>().color = c;


        _score += s;
		_scoreText.text = _score.ToString();

	}

    /// <summary>
    /// Counts up by 999 per frame and then snaps to the real score. For example, with a score of
    /// 2500 the label shows 999, 1998 and 2997, and then 2500. A score of 0 still flashes 999 once.
    /// </summary>
    IEnumerator ShowGameOverScore() {

        yield return new WaitForSeconds(1f);
        int s = 0;
        while (s <= _score) {
            yield return new WaitForEndOfFrame();
            _soundController.PlayTing();
            s += 999;
            _gameoverScore.text = s.ToString();
        }

        _gameoverScore.text = _score.ToString();

        yield return new WaitForSeconds(1f);
        _soundController.PlayBestScore();
        _gameoverHighscore.text = "Best: " + _highscore.ToString();

    }

    /// <summary>
    /// Shares a store link through the Facebook SDK with the best score shown on screen. The share
    /// button is only activated in Start if the user is logged in.
    /// </summary>
    public void OnShare() {
        FB.ShareLink(
            new Uri("https://play.google.com/store/apps/details?id=com.example.angrypoliticians"),
            "The Angry Politicians - Funny war between Hillary and Trump",
            "I am a Hillary supporter and I have made " + _highscoreText.text + " score against Trump in The Angry Politicians in Level 1",
            new Uri("http://www.gamestudio.example/wp-content/uploads/2016/10/1024.jpg"),
            ShareCallback
        );
    }

    /// <summary>
    /// A cancelled share or one with an error is logged as an error. A success is logged with its
    /// post id when one is returned.
    /// </summary>
    void ShareCallback(IShareResult result) {
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error)) {
            Debug.Log("ShareLink Error: " + result.Error);
        } else if (!string.IsNullOrEmpty(result.PostId)) {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
        } else {
            // Share succeeded without postID
            Debug.Log("ShareLink success!");
        }
    }

    /// <summary>
    /// Time.timeScale is global and survives scene loads, so it is reset here in case the restart
    /// comes from the pause board.
    /// </summary>
    public void OnRestartClick(){
        Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void OnMainMenuClick(){
        SceneManager.LoadScene("MainMenu");
	}

    public void OnNextClick() {
        SceneManager.LoadScene("Gameplay2_H");
	}

    public void OnPause() {
        Time.timeScale = 0;
		_pauseBoard.SetActive(true);
	}

    public void OnUnpause() {
        Time.timeScale = 1;
		_pauseBoard.SetActive(false);
	}

	/// <summary>
	/// First tutorial step. It is called only from Start, while _tutTable is still empty, so the
	/// Add calls meet no existing keys. The hand bobs vertically on a looping ping-pong tween.
	/// </summary>
	private void ShowCanonTurotial(){
        _hand.SetActive(true);
		_tutCanon.SetActive(true);

        _hand.transform.position = new Vector3(-5.2f, -5.0f, 10f);

		_tutTable.Add("name","tutCanon");
		_tutTable.Add("time",1f);
		_tutTable.Add("y",-3.5);
		_tutTable.Add("easetype", iTween.EaseType.easeOutElastic);
		_tutTable.Add("looptype", iTween.LoopType.pingPong);
		iTween.MoveTo(_hand, _tutTable);

	}

	/// <summary>
	/// Raised by the Cannon's tutorial event. The guard keeps a repeat event from moving the
	/// tutorial back once the slider or fire-button step is showing. It also makes the force slider
	/// usable.
	/// </summary>
	private void ShowSliderTurotial(){
		if(_tutSlider.activeSelf || _tutFireButton.activeSelf) return;

		// Removes the running looped tween before a new one is started on the same hand.
		Destroy(_hand.GetComponent<iTween>());

		_forceSlider.interactable = true;

		_tutCanon.SetActive(false);
		_tutSlider.SetActive(true);

        _hand.transform.position = new Vector3(-4.55f, 0.5f, 10f);

        _tutTable.Clear();
		_tutTable.Add("name","tutSlider");
		_tutTable.Add("time",1f);

		_tutTable.Add("x",-6.3);
		_tutTable.Add("easetype", iTween.EaseType.easeOutElastic);
		_tutTable.Add("looptype", iTween.LoopType.pingPong);
		iTween.MoveTo(_hand, _tutTable);
	}

	/// <summary>
	/// Final tutorial step. It flips the hand 180 degrees and pulses its scale. Shoot then ends the
	/// tutorial on the next press while this hint is active.
	/// </summary>
	private void ShowFireButtonTurotial(){
		if(_tutFireButton.activeSelf) return;

		Destroy(_hand.GetComponent<iTween>());

		_tutSlider.SetActive(false);
		_tutFireButton.SetActive(true);

		_hand.transform.position = new Vector3(-6f, 5.05f, 10f);

		_hand.transform.eulerAngles = new Vector3(0f, 0f, 180f);

		_tutTable.Clear();
		_tutTable.Add("time",1f);
		_tutTable.Add("scale",Vector3.one * 1.3f);
		_tutTable.Add("easetype", iTween.EaseType.easeOutElastic);
		_tutTable.Add("looptype", iTween.LoopType.pingPong);
		iTween.ScaleTo(_hand, _tutTable);
	}
}
