/*
 * Runs the match as a state machine polled each frame: splash, main menu, instructions, then
 * rounds in which both players secretly queue six flip-or-hold actions through SetPlayerAction.
 * When both queues are full, input is locked and CheckSim replays the actions one timed coroutine
 * step at a time. Each step updates the shared flipStatus and fires animation, sound and UI calls
 * on the sibling components fetched in Awake. A round ends on a win, on a second double flip from
 * neutral, or after the sixth step, and the first player to three round wins ends the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class gameManager : MonoBehaviour {
	public enum GameState { screenTweening, splash, mainMenu, instructions, game, paused, roundover, gameover};

	private screenManager SM;
	private uiManager UIM;
	private audioManager AM;
	private animManager animM;

	public GameState currentGameState;
	private int currentScore;
	private int p1Score;
	private int p2Score;

	private playerInputController PIC;

	/// <summary>
	/// Queued actions for the current round, true for a flip; the index is both the UI slot and the
	/// CheckSim step.
	/// </summary>
	public List<bool> P1Actions;
	public List<bool> P2Actions;
	public int p1ActionCount;
	public int p2ActionCount;
	private int p1FlipCount;
	private int p2FlipCount;
	/// <summary>
	/// Maximum flips per player per round; choices past this cap are stored as holds.
	/// </summary>
	public int allowedFlips;
	private int currentActionSim;
	/// <summary>
	/// Positive after a player 1 flip, negative after a player 2 flip; each unanswered step moves
	/// it one further from zero, and reaching 2 or -2 wins the round for P1 or P2.
	/// </summary>
	private int flipStatus;
	/// <summary>
	/// Counts steps where both players flipped from a neutral table; a second one ends the round as
	/// a draw.
	/// </summary>
	private int amountOfDraws;
	private int roundNumber = 1;

	private bool simReady;

	public float simTurnLength = 0.5f;
	private float splashScreenCountdown = 3.0f;

	void Awake() {
		SM = GetComponent<screenManager>();
		UIM = GetComponent<uiManager>();
		AM = GetComponent<audioManager>();
		animM = GetComponent<animManager>();

		currentGameState = GameState.splash;
		PIC = GetComponent<playerInputController>();
	}

	// Use this for initialization
	void Start () {
		SM.playSplashScreenTween(true);
	}
	
	// Update is called once per frame
	void Update () {
		switch(currentGameState) {
			case GameState.screenTweening:
				break;
			case GameState.splash:
				// Counts down 3 seconds of frame time before the splash fades out.
				splashScreenCountdown -= Time.deltaTime;
				if(splashScreenCountdown < 0) {
					SwitchState(GameState.mainMenu);
					SM.playSplashScreenTween(false);
					SM.playMainMenuScreenTween(true);
				}
				break;
			case GameState.mainMenu:
				if(Input.anyKeyDown) {
					StartInstructions();
				}
				break;
			case GameState.instructions:
				if(Input.anyKeyDown) {
					SM.playInstrucionsScreenTween(false);
					StartGame();
				}
				break;
			case GameState.game:
				if(Input.GetKeyDown(KeyCode.P)) {
					TogglePause();
				}
				break;
			case GameState.paused:
				if(Input.GetKeyDown(KeyCode.P)) {
					TogglePause();
				}
				break;
			case GameState.roundover:
				if(Input.anyKeyDown) {
					NextRound();
				}
				break;
			case GameState.gameover:
				if(Input.anyKeyDown) {
					RestartGame();
				}
				break;
			default:
				break;
		}

		// Clears the NGUI selection every frame, so no widget stays selected while keys drive the
		// menus.
		UICamera.selectedObject = null;
	}

	public GameState GetGameState() {
		return currentGameState;
	}

	public void SwitchState(GameState s) {
		currentGameState = s;
	}

	public void StartInstructions() {
		AM.PlaySFXButton();

		currentGameState = GameState.instructions;
		
		SM.playMainMenuScreenTween(false);
		SM.playInstrucionsScreenTween(true);
	}

	public void StartGame() {
		AM.PlaySFXButton();

		ResetGame();

		SwitchState(GameState.game);
		SM.playGameScreenTween(true);
		// Player input turns on only after a 0.5 s delay, through a coroutine in
		// playerInputController.
		PIC.DelaySetCanControl(true, 0.5f);
	}

	public void Roundover() {
		UIM.roundScores_SetLbl(p1Score, p2Score);
		UIM.setScoreUI(p1Score, p2Score);
		SwitchState(GameState.roundover);
		SM.playRoundoverScreenTween(true);
		PIC.SetCanControl(false);
	}

	public void Gameover() {
		//Send Data to Analytics
		string eventName = "gameOver";
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("numberOfRounds", roundNumber);
		UnityAnalytics.CustomEvent(eventName, eventData);

		UIM.setScoreUI(p1Score, p2Score);
		SwitchState(GameState.gameover);
		SM.playGameoverScreenTween(true);
		PIC.SetCanControl(false);
	}

	public void NextRound() {
		roundNumber++;

		AM.PlaySFXButton();

		ResetGame();
		animM.ResetAll(); 

		SwitchState(GameState.game);
		SM.playRoundoverScreenTween(false);
		SM.playGameScreenTween(true);
		PIC.DelaySetCanControl(true, 0.5f);
	}

	public void RestartGame() {
		AM.PlaySFXButton();

		ResetGame();
		animM.ResetAll(); 
		UIM.ResetAllScoreUI();
		
		// Scores and the round count are cleared only here; NextRound keeps them so they carry
		// across rounds.
		roundNumber = 1;
		p1Score = 0;
		p2Score = 0;
		SwitchState(GameState.game);
		SM.playGameoverScreenTween(false);
		SM.playGameScreenTween(true);
		PIC.DelaySetCanControl(true, 0.5f);
	}

	public void ResetGame() {
		UIM.ResetAllActionUI();

		simReady = false;
		p1ActionCount = 0;
		p2ActionCount = 0;
		p1FlipCount = 0;
		p2FlipCount = 0;
		
		P1Actions.Clear();
		P1Actions = new List<bool>();
		P2Actions.Clear();
		P2Actions = new List<bool>();
		
		currentActionSim = 0;
		flipStatus = 0;
		amountOfDraws = 0;
	}

	public void TogglePause() {
		switch(currentGameState) {
			case GameState.game:
				currentGameState = GameState.paused;
				SM.playPauseScreenTween(true);
				// A time scale of 0 also halts WaitForSeconds, so a running simulation step or
				// input delay waits until unpause.
				Time.timeScale = 0;
				break;
			case GameState.paused:
				currentGameState = GameState.game;
				SM.playPauseScreenTween(false);
				Time.timeScale = 1;
				break;
			default:
				break;
		}
	}

	public void SetPlayerAction(int playerNumber, bool isFlip) {
		if(playerNumber == 1) {
			// Presses after the sixth are ignored; each accepted press adds exactly one entry, so
			// Count - 1 below is the slot just filled.
			if(p1ActionCount < 6) {
				p1ActionCount++;

				// Once allowedFlips flips are queued, a flip request becomes a hold: with
				// allowedFlips 2, presses flip, flip, flip give true, true, false.
				if(p1FlipCount < allowedFlips) {
					if(isFlip) {
						P1Actions.Add(true);
						p1FlipCount++;
					}
					else {
						P1Actions.Add(false);
					}
				}
				else {
					P1Actions.Add(false);
				}

				//UI
				UIM.SetPlayerActionUI(playerNumber, P1Actions.Count - 1, P1Actions[P1Actions.Count - 1]);

				//Play SFX
				AM.PlaySFXActionSelected();

			}
		}

		if(playerNumber == 2) {
			if(p2ActionCount < 6) {
				p2ActionCount++;

				if(p2FlipCount < allowedFlips) {
					if(isFlip) {
						P2Actions.Add(true);
						p2FlipCount++;
					}
					else {
						P2Actions.Add(false);
					}
				}
				else {
					P2Actions.Add(false);
				}

				//UI
				UIM.SetPlayerActionUI(playerNumber, P2Actions.Count - 1, P2Actions[P2Actions.Count - 1]);

				//Play SFX
				AM.PlaySFXActionSelected();
			}
		}

		// Runs after every press, so the simulation starts on the press that completes the second
		// queue.
		CheckIfInputDone();
	}

	void CheckIfInputDone() {
		print("CHECKUF");
		if(p1ActionCount == 6 && p2ActionCount == 6) {
			print("CHECK IS DONE!!");
			PIC.SetCanControl(false);

			StartSimulation();
		}
	}

	void StartSimulation() {
		simReady = true;
		// The first step runs after 1 s; later steps wait simTurnLength.
		StartCoroutine( WaitAndCheckSim(1.0f) );
	}

	IEnumerator WaitAndCheckSim(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		print("WaitAndCheckSim" + Time.time );
		CheckSim();
	}

	void CheckSim() {
		//UI
		UIM.RevealPlayerActionUI(1, currentActionSim);
		UIM.RevealPlayerActionUI(2, currentActionSim);

		// Both flip: from neutral this counts a draw; otherwise flipStatus jumps to the opposite
		// sign, so -1 becomes 1 and 1 becomes -1.
		if(P1Actions[currentActionSim] == true && P2Actions[currentActionSim] == true) {
			if(flipStatus == 0) {
				flipStatus = 0;
				amountOfDraws++;

				animM.FlipDraw();

				AM.PlaySFXDraw();
			}
			else if(flipStatus < 0) { //last person flipped, swap back to p1
				flipStatus = 1;

				animM.P1CounterFlip();
				animM.P2Flip1();
				animM.TableFlip2();
				animM.SwapTableDirection(false); //P1 = true, P2 = false

				AM.PlaySFXFlip2();
			}
			else if(flipStatus > 0) { //last person flipped, swap back to p2
				flipStatus = -1;

				animM.P1Flip1();
				animM.P2CounterFlip();
				animM.TableFlip2();
				animM.SwapTableDirection(true); //P1 = true, P2 = false

				AM.PlaySFXFlip2();
			}
		}
		else if(P1Actions[currentActionSim] == true) {
			if(flipStatus == 0) {
				flipStatus = 1;

				animM.P1Flip1();
				animM.TableFlip1();
				animM.SwapTableDirection(true); //P1 = true, P2 = false

				AM.PlaySFXFlip1();
			}
			else if(flipStatus == -1) { //p2 flipped, swap to p1
				flipStatus = 1;

				animM.P1CounterFlip();
				animM.TableFlip2();
				animM.SwapTableDirection(false); //P1 = true, P2 = false

				AM.PlaySFXFlip2();
			}
			else {
				flipStatus++;
				animM.P1Flip1();
			}
		}
		else if(P2Actions[currentActionSim] == true) {
			if(flipStatus == 0) {
				flipStatus = -1;

				animM.P2Flip1();
				animM.TableFlip1();
				animM.SwapTableDirection(false); //P1 = true, P2 = false

				AM.PlaySFXFlip1();
			}
			else if(flipStatus == 1) { //p1 flipped, swap to p2
				flipStatus = -1;

				animM.P2CounterFlip();
				animM.TableFlip2();
				animM.SwapTableDirection(true); //P1 = true, P2 = false

				AM.PlaySFXFlip2();
			}
			else {
				flipStatus--;
				animM.P2Flip1();
			}
		}
		else {
			if(flipStatus > 0) {
				flipStatus++;
			}
			else if(flipStatus < 0) {
				flipStatus--;
			}
		}


		if(flipStatus == 2) { //p1 wins
			AM.PlaySFXDeath();

			animM.P2Death();
			animM.TableDeath();
			print("RESULT: p1 wins");
			p1Score++;

			// Three round wins take the game; with fewer, only the round ends.
			if(p1Score > 2) {
				UIM.winGameMessage_SetLbl("P1\nWINS GAME");
				Gameover();
			}
			else {
				UIM.winRoundMessage_SetLbl("P1\nWINS");
				Roundover();
			}
		}
		else if(flipStatus == -2) { //p2 wins
			AM.PlaySFXDeath();

			animM.P1Death();
			animM.TableDeath();
			print("RESULT: p2 wins");
			p2Score++;

			if(p2Score > 2) {
				UIM.winGameMessage_SetLbl("P2\nWINS GAME");
				Gameover();
			}
			else {
				UIM.winRoundMessage_SetLbl("P2\nWINS");
				Roundover();
			}
		}
		else if(amountOfDraws > 1) {
			print("RESULT: DRAW");
			UIM.winRoundMessage_SetLbl("DRAW");
			Roundover();
		}
		else if(currentActionSim < 5) {
			currentActionSim++;
			StartCoroutine( WaitAndCheckSim(simTurnLength) );
		}
		else {
			print("RESULT: DRAW");
			UIM.winRoundMessage_SetLbl("DRAW");
			Roundover();
		}
	}
}
