/*
 * Holds the seven full-screen UI panels and fades them in or out through their NGUI TweenAlpha
 * components when the game state code asks. Start looks each panel up by scene object name, caches
 * its tween, and sets the widget alpha of the panels it lists to zero, so those start hidden until
 * a tween plays. Each public play method takes a flag: true plays that panel's tween forward and
 * false plays it in reverse, and the tween's own from and to values decide the resulting alpha.
 */
using UnityEngine;

public class screenManager : MonoBehaviour {
	GameObject splashScreen;
	GameObject mainMenuScreen;
	GameObject gameScreen;
	GameObject roundoverScreen;
	GameObject gameoverScreen;
	GameObject pauseScreen;
	GameObject instructionsScreen;

	TweenAlpha splashScreenTween;
	TweenAlpha mainMenuScreenTween;
	TweenAlpha gameScreenTween;
	TweenAlpha roundoverScreenTween;
	TweenAlpha gameoverScreenTween;
	TweenAlpha pauseScreenTween;
	TweenAlpha instructionsScreenTween;
	
	// Use this for initialization
	void Start () {
		// Tweens are read from the objects found first, so both lookups must finish before any
		// play method runs; GameObject.Find returns only active objects, so each panel must be
		// active in the scene at start.
		GetAllScreens();
		GetAllScreenTweens();
		SetAllScreenAlpha(0.0f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void GetAllScreens() {
		splashScreen = GameObject.Find("splashScreen");
		mainMenuScreen = GameObject.Find("mainMenuScreen");
		gameScreen = GameObject.Find("gameScreen");
		roundoverScreen = GameObject.Find("roundoverScreen");
		gameoverScreen = GameObject.Find("gameoverScreen");
		pauseScreen = GameObject.Find("pauseScreen");
		instructionsScreen = GameObject.Find("instructionsScreen");
	}

	void GetAllScreenTweens() {
		splashScreenTween = splashScreen.GetComponent<TweenAlpha>();
		mainMenuScreenTween = mainMenuScreen.GetComponent<TweenAlpha>();
		gameScreenTween = gameScreen.GetComponent<TweenAlpha>();
		roundoverScreenTween = roundoverScreen.GetComponent<TweenAlpha>();
		gameoverScreenTween = gameoverScreen.GetComponent<TweenAlpha>();
		pauseScreenTween = pauseScreen.GetComponent<TweenAlpha>();
		instructionsScreenTween = instructionsScreen.GetComponent<TweenAlpha>();
	}

	/// <summary>
	/// Sets each listed panel's root widget alpha directly, without playing its tween.
	/// </summary>
	void SetAllScreenAlpha(float value) {
		splashScreen.GetComponent<UIWidget>().alpha = value;
		gameScreen.GetComponent<UIWidget>().alpha = value;
		roundoverScreen.GetComponent<UIWidget>().alpha = value;
		gameoverScreen.GetComponent<UIWidget>().alpha = value;
		pauseScreen.GetComponent<UIWidget>().alpha = value;
		instructionsScreen.GetComponent<UIWidget>().alpha = value;
	}

	public void playSplashScreenTween(bool forward) {
		if(forward) {
			splashScreenTween.PlayForward();
		}
		else {
			splashScreenTween.PlayReverse();
		}
	}

	public void playMainMenuScreenTween(bool forward) {
		if(forward) {
			mainMenuScreenTween.PlayForward();
		}
		else {
			mainMenuScreenTween.PlayReverse();
		}
	}

	public void playGameScreenTween(bool forward) {
		if(forward) {
			gameScreenTween.PlayForward();
		}
		else {
			gameScreenTween.PlayReverse();
		}
	}

	public void playRoundoverScreenTween(bool forward) {
		if(forward) {
			roundoverScreenTween.PlayForward();
		}
		else {
			roundoverScreenTween.PlayReverse();
		}
	}

	public void playGameoverScreenTween(bool forward) {
		if(forward) {
			gameoverScreenTween.PlayForward();
		}
		else {
			gameoverScreenTween.PlayReverse();
		}
	}

	public void playPauseScreenTween(bool forward) {
		if(forward) {
			pauseScreenTween.PlayForward();
		}
		else {
			pauseScreenTween.PlayReverse();
		}
	}

	public void playInstrucionsScreenTween(bool forward) {
		if(forward) {
			instructionsScreenTween.PlayForward();
		}
		else {
			instructionsScreenTween.PlayReverse();
		}
	}

	/// <summary>
	/// Draws a label with a fully transparent content colour, so the text does not show.
	/// </summary>
	void OnGUI() {
		GUI.contentColor = new Color(0,0,0,0);
		GUILayout.Label("Test");
	}
}
