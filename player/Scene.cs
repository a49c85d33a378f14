/*
 * Builds the one playable scene from scratch and renders it as a single text line. Build must run
 * first: it empties the engine, then creates the objects that Picture later finds by name. Picture
 * walks each visible screen's transform tree through Draw, which picks a symbol from each node's
 * components. The child order that Build sets up is the order in which Picture prints things.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Builds the game's one scene in code, in place of the Unity scene file: only the objects,
/// components and values that src/ looks up or reads, as blank placeholders without art. Picture
/// tells in one line of text what the scene shows.
/// </summary>
public static class Scene {
	public static readonly string[] screenNames = { "splashScreen", "mainMenuScreen", "gameScreen", "roundoverScreen", "gameoverScreen", "pauseScreen", "instructionsScreen" };

	public static GameObject Build() {
		// Without this, objects from an earlier build would stay in the list, and GameObject.Find
		// would return the old ones.
		Engine.Reset();
		// Input.GetButtonDown looks each button name up in this dictionary, so asking for a name
		// missing here throws.
		Input.buttons = new Dictionary<string, KeyCode> {
			{ "Fire1_1", KeyCode.A }, { "Fire2_1", KeyCode.S }, { "Fire1_2", KeyCode.K }, { "Fire2_2", KeyCode.L }
		};

		GameObject game = new GameObject("game");
		game.AddComponent<screenManager>();
		uiManager ui = game.AddComponent<uiManager>();
		audioManager audio = game.AddComponent<audioManager>();
		animManager anim = game.AddComponent<animManager>();
		gameManager gm = game.AddComponent<gameManager>();
		game.AddComponent<playerInputController>();
		game.AddComponent<UnityAnalyticsIntegration>();
		gm.P1Actions = new List<bool>();
		gm.P2Actions = new List<bool>();
		gm.allowedFlips = 3;
		gm.simTurnLength = 0.5f;

		// Each public field that audioManager itself declares gets its own object, named after the
		// field, holding a new AudioSource.
		foreach(FieldInfo f in typeof(audioManager).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
			f.SetValue(audio, Add<AudioSource>(f.Name, null));
		}
		foreach(FieldInfo f in typeof(animManager).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
			// A Transform field gets a bare object's transform; any other field gets an Animator.
			f.SetValue(anim, f.FieldType == typeof(Transform) ? New(f.Name, null).transform : Add<Animator>(f.Name, null));
		}

		foreach(string name in screenNames) {
			UIWidget screen = Add<UIWidget>(name, null);
			// Every screen starts hidden, so Picture shows nothing until a TweenAlpha raises a
			// screen's alpha to 0.5 or more.
			screen.alpha = 0f;
			screen.gameObject.AddComponent<TweenAlpha>();
		}
		// Find returns the first object with the name, and the screens are the first objects
		// created under these names.
		Transform gameScreen = GameObject.Find("gameScreen").transform;
		ui.p1ActionParent = Cards("P1", gameScreen);
		ui.p2ActionParent = Cards("P2", gameScreen);

		Transform roundover = GameObject.Find("roundoverScreen").transform;
		ui.winRoundMessageLbl = Add<UILabel>("winRoundMessageLbl", roundover);
		ui.round_parent_scoresP1 = Markers("P1", roundover);
		// The label is parented under the markers, so Draw prints it after that player's three
		// marker symbols.
		ui.roundScoreP1Lbl = Add<UILabel>("roundScoreP1Lbl", ui.round_parent_scoresP1);
		ui.round_parent_scoresP2 = Markers("P2", roundover);
		ui.roundScoreP2Lbl = Add<UILabel>("roundScoreP2Lbl", ui.round_parent_scoresP2);

		Transform gameover = GameObject.Find("gameoverScreen").transform;
		ui.winGameMessageLbl = Add<UILabel>("winGameMessageLbl", gameover);
		ui.gameover_parent_scoresP1 = Markers("P1", gameover);
		ui.gameover_parent_scoresP2 = Markers("P2", gameover);

		// With no parent, this label sits on no screen, so Picture never shows it.
		ui.exampleLbl = Add<UILabel>("exampleLbl", null);
		ui.exampleTween = ui.exampleLbl.gameObject.AddComponent<TweenPosition>();
		ui.exampleTween.to = new Vector3(0, 100, 0);
		return game;
	}

	static GameObject New(string name, Transform parent) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		return o;
	}

	static T Add<T>(string name, Transform parent) where T : Component, new() {
		return New(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Six face-down cards; the end of each card's first reveal tween shows its move, as the scene
	/// hooked RevealPart2 to it.
	/// </summary>
	static Transform Cards(string name, Transform screen) {
		Transform parent = New(name, screen).transform;
		for(int i = 0; i < 6; i++) {
			Transform card = New("card" + i, parent).transform;
			// The sprite order matters: Draw maps the index of the first visible UISprite onto
			// ".#FH". For example, BlankCover at alpha 0 and ActionCover at alpha 1 give index 1,
			// printed as '#'.
			foreach(string sprite in new[] { "BlankCover", "ActionCover", "Action_Flip", "Action_Idle" }) {
				Add<UISprite>(sprite, card);
			}
			card.gameObject.AddComponent<UIPlayTween>();
			Add<UIPlayTween>("TweenContainerReveal1", card).gameObject.AddComponent<UITweener>().duration = 0.2f;
			Add<UIPlayTween>("TweenContainerReveal2", card).gameObject.AddComponent<UITweener>().duration = 0.2f;
			ActionUI_Script script = card.gameObject.AddComponent<ActionUI_Script>();
			// The delegate is not one-shot, so RevealPart2 runs every time this tween reaches
			// either end.
			EventDelegate.Add(card.FindChild("TweenContainerReveal1").GetComponent<UITweener>().onFinished, script.RevealPart2, false);
		}
		return parent;
	}

	static Transform Markers(string name, Transform screen) {
		Transform parent = New(name, screen).transform;
		for(int i = 0; i < 3; i++) {
			Add<UISprite>("score" + i, parent);
		}
		return parent;
	}

	/// <summary>
	/// The screens shown (alpha at least 0.5) and, on them, each label's text, each player's cards
	/// by their top visible sprite (blank ., covered #, flip F, hold H) and the score markers
	/// (lit *, unlit -).
	/// </summary>
	public static string Picture() {
		StringBuilder text = new StringBuilder();
		foreach(string name in screenNames) {
			GameObject screen = GameObject.Find(name);
			// Screens are tested in screenNames order, so several visible screens print in that
			// order.
			if(screen.GetComponent<UIWidget>().alpha >= 0.5f) {
				text.Append(" [" + name + "]");
				foreach(Transform child in screen.transform) {
					Draw(child, text);
				}
			}
		}
		// Draw pads every name and label with spaces, so runs of spaces are collapsed here. For
		// example, a visible gameScreen with new cards gives "[gameScreen] P1 ...... P2 ......".
		return Regex.Replace(text.ToString(), " +", " ").Trim();
	}

	static void Draw(Transform t, StringBuilder text) {
		UILabel label = t.GetComponent<UILabel>();
		UISprite marker = t.GetComponent<UISprite>();
		if(label != null) {
			// Newlines are replaced so that the label's text stays on the one output line.
			text.Append(" " + label.text.Replace('\n', ' ') + " ");
		}
		else if(t.GetComponent<ActionUI_Script>() != null) {
			int top = Array.FindIndex(t.GetComponentsInChildren<UISprite>(), s => s.alpha >= 0.5f);
			// When no sprite in the card is visible, a space is printed, and the collapsing in
			// Picture then removes it.
			text.Append(top < 0 ? ' ' : ".#FH"[top]);
		}
		else if(marker != null) {
			text.Append(marker.alpha >= 0.5f ? '*' : '-');
		}
		else {
			// A node with none of these components prints its name, then its children in order.
			text.Append(" " + t.gameObject.name + " ");
			foreach(Transform child in t) {
				Draw(child, text);
			}
		}
	}
}
