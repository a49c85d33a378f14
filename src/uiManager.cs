/*
 * Updates the NGUI widgets for the action queues, the round and game messages and the score pips.
 * Start collects the per-slot ActionUI_Script and UISprite children under the assigned parents,
 * replacing any arrays set in the inspector, then hides every score sprite. Other methods address
 * those arrays by player number, where only 1 or 2 has an effect, and by index, so the child order
 * under each parent decides which slot or pip an index means.
 */
using UnityEngine;

public class uiManager : MonoBehaviour {
	//Example
	public UILabel exampleLbl;
	public TweenPosition exampleTween;

	//Round-specific (Roundover and Gameover screens)
	public UILabel winRoundMessageLbl;
	public UILabel roundScoreP1Lbl;
	public UILabel roundScoreP2Lbl;

	//Game-specific (Gameover screen)
	public UILabel winGameMessageLbl;

	//Actions
	public Transform p1ActionParent;
	public Transform p2ActionParent;
	public ActionUI_Script[] p1ActionUIArray;
	public ActionUI_Script[] p2ActionUIArray;

	//Scores
	public Transform round_parent_scoresP1;
	public Transform round_parent_scoresP2;
	public Transform gameover_parent_scoresP1;
	public Transform gameover_parent_scoresP2;
	UISprite[] round_scoresP1;
	UISprite[] round_scoresP2;
	UISprite[] gameover_scoresP1;
	UISprite[] gameover_scoresP2;

	void Start() {
		GetAllActionUIScripts();
		GetAllPlayerScoreUI();
		ResetAllScoreUI();
	}

	void Update() {
	}

	void GetAllActionUIScripts() {
		p1ActionUIArray = p1ActionParent.GetComponentsInChildren<ActionUI_Script>();
		p2ActionUIArray = p2ActionParent.GetComponentsInChildren<ActionUI_Script>();
	}

	void GetAllPlayerScoreUI() {
		round_scoresP1 = round_parent_scoresP1.GetComponentsInChildren<UISprite>();
		round_scoresP2 = round_parent_scoresP2.GetComponentsInChildren<UISprite>();
		gameover_scoresP1 = gameover_parent_scoresP1.GetComponentsInChildren<UISprite>();
		gameover_scoresP2 = gameover_parent_scoresP2.GetComponentsInChildren<UISprite>();
	}

	//Example
	public void Example_SetLbl(string text) {
		exampleLbl.text = text;
	}

	public void Example_PlayTween() {
		// The final true registers the handler as one-shot, so it is removed after the tween
		// finishes once.
		EventDelegate.Add(exampleTween.onFinished, Example_OnEndTween, true);
		exampleTween.PlayForward();
	}

	void Example_OnEndTween() {
	}

	//Action-Specific
	public void SetPlayerActionUI(int playerNumber, int actionNumber, bool isFlip) {
		// actionNumber runs from 0 to 5 from gameManager and must fall within the array collected
		// for that player.
		if(playerNumber == 1) {
			p1ActionUIArray[actionNumber].SetAction(isFlip);
		}
		else if(playerNumber == 2) {
			p2ActionUIArray[actionNumber].SetAction(isFlip);
		}
	}

	/// <summary>
	/// Called once per simulation step for each player, to show the hidden choice in slot
	/// actionNumber.
	/// </summary>
	public void RevealPlayerActionUI(int playerNumber, int actionNumber) {
		if(playerNumber == 1) {
			p1ActionUIArray[actionNumber].RevealAction();
		}
		else if(playerNumber == 2) {
			p2ActionUIArray[actionNumber].RevealAction();
		}
	}

	public void ResetAllActionUI() {
		foreach(ActionUI_Script a in p1ActionUIArray) {
			a.Reset();
		}
		foreach(ActionUI_Script a in p2ActionUIArray) {
			a.Reset();
		}
	}

	//Round-specific (Roundover and Gameover screens)
	public void winRoundMessage_SetLbl(string text) {
		winRoundMessageLbl.text = text;
	}

	public void roundScores_SetLbl(int score1, int score2) {
		roundScoreP1Lbl.text = score1.ToString();
		roundScoreP2Lbl.text = score2.ToString();
	}

	//Scores

	public void setScoreUI(int score1, int score2) {
		// Lights only the pip for the current score, at index score - 1 (a score of 2 lights index
		// 1); earlier pips stay lit from previous calls, and a score of 0 changes nothing.
		if(score1 > 0) {
			round_scoresP1[score1 - 1].alpha = 1.0f;
			gameover_scoresP1[score1 - 1].alpha = 1.0f;
		}

		if(score2 > 0) {
			round_scoresP2[score2 - 1].alpha = 1.0f;
			gameover_scoresP2[score2 - 1].alpha = 1.0f;

		}
	}

	/// <summary>
	/// Hides every pip on both the roundover and gameover screens; called at Start and on restart.
	/// </summary>
	public void ResetAllScoreUI() {
		foreach(UISprite score in round_scoresP1) {
			score.alpha = 0.0f;
		}

		foreach(UISprite score in round_scoresP2) {
			score.alpha = 0.0f;
		}

		foreach(UISprite score in gameover_scoresP1) {
			score.alpha = 0.0f;
		}

		foreach(UISprite score in gameover_scoresP2) {
			score.alpha = 0.0f;
		}
	}

	//Game-specific (Gameover screen)
	public void winGameMessage_SetLbl(string text) {
		winGameMessageLbl.text = text;
	}
}
