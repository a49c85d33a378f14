/*
 * Drives the whole game frame by frame through Engine.Frame in fixed 0.05-second steps. It checks
 * two outputs: the Scene.Picture text and the lines printed to Console, which Build redirects into
 * a StringWriter. Engine, Input, Time and Console.Out are static, so each test builds its own
 * scene and tests run one at a time. The helpers build on each other: Run advances time, StartGame
 * reaches the game screen, Moves enters six key pairs and Round plays a round to its end.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	const float Step = 0.05f;
	/// <summary>
	/// Collects everything printed once Build redirects Console to it, including the stubs'
	/// animation, audio and analytics lines.
	/// </summary>
	StringWriter output = new StringWriter();
	gameManager gm;

	void Build() {
		// Redirecting before Scene.Build lets start-up prints, such as the music and analytics
		// lines, be captured.
		System.Console.SetOut(output);
		gm = Scene.Build().GetComponent<gameManager>();
	}

	/// <summary>
	/// One frame with keys down, then frames without keys until seconds have passed.
	/// </summary>
	static void Run(float seconds, params KeyCode[] keys) {
		Engine.Frame(Step, keys);
		// The 0.001 margin stops float drift from adding a frame. Run(0.5f) runs the keyed frame
		// and then t = 0.05 to 0.45, nine more, ten frames in all; Run(Step) runs only the keyed
		// frame.
		for(float t = Step; t < seconds - 0.001f; t += Step) {
			Engine.Frame(Step);
		}
	}

	void StartGame() {
		Build();
		// 3.5 s passes the splash into the main menu; the first Space opens the instructions and
		// the second the game screen.
		Run(3.5f);
		Run(0.5f, KeyCode.Space);
		Run(0.6f, KeyCode.Space);
	}

	/// <summary>
	/// Enters both players' six moves, one pair a frame, as keys such as "ASSSSS" and "LLLLLL".
	/// </summary>
	static void Moves(string p1, string p2) {
		for(int i = 0; i < 6; i++) {
			// char.ToLower maps letters onto KeyCode values, as 'A' to 'a', which is 97,
			// KeyCode.A; strings shorter than six characters throw.
			Run(Step, (KeyCode)char.ToLower(p1[i]), (KeyCode)char.ToLower(p2[i]));
		}
	}

	/// <summary>
	/// Plays a round of the given moves to its end and returns the picture.
	/// </summary>
	static string Round(string p1, string p2) {
		Moves(p1, p2);
		// Five seconds is well past the reveal, which the step-by-step test sees end within about
		// 1.8 s.
		Run(5f);
		return Scene.Picture();
	}

	[Fact]
	public void Start_FadesSplashThenMainMenu() {
		Build();
		Run(2.9f);
		Assert.Equal("[splashScreen]", Scene.Picture());
		Assert.Contains("musicBG plays", output.ToString());
		Assert.Contains("Analytics StartSDK", output.ToString());
		Run(0.5f);
		Assert.Equal("[mainMenuScreen]", Scene.Picture());
		Assert.Equal(gameManager.GameState.mainMenu, gm.currentGameState);
	}

	[Fact]
	public void MenuKeyShowsInstructionsThenGameWithoutTakingTheKeyAsAMove() {
		Build();
		Run(3.5f);
		Run(0.5f, KeyCode.A);
		Assert.Equal("[instructionsScreen]", Scene.Picture());
		Run(0.45f, KeyCode.A);
		Run(Step, KeyCode.A);
		Assert.Equal("[gameScreen] P1 ...... P2 ......", Scene.Picture());
		Run(0.1f);
		Run(Step, KeyCode.A);
		Assert.Equal("[gameScreen] P1 #..... P2 ......", Scene.Picture());
	}

	[Fact]
	public void MovesCoverCardsAndFlipsPastAllowedFlipsAreHolds() {
		StartGame();
		// Seven P1 keys: the test expects the fourth A to be stored as a hold (false) and the
		// seventh to play no sound, so eight effects sound for six P1 and two P2 moves.
		foreach(char key in "AAAASSS") {
			Run(Step, (KeyCode)char.ToLower(key));
		}
		Run(Step, KeyCode.K);
		Run(Step, KeyCode.L);
		Assert.Equal(new[] { true, true, true, false, false, false }, gm.P1Actions);
		Assert.Equal(new[] { true, false }, gm.P2Actions);
		Assert.Equal("[gameScreen] P1 ###### P2 ##....", Scene.Picture());
		Assert.Equal(8, Regex.Matches(output.ToString(), "sfxActionSelected plays").Count);
	}

	[Fact]
	public void BothSixMovesRevealStepByStepAndEndTheRound() {
		StartGame();
		Moves("ASSSSS", "LLLLLL");
		Run(0.9f);
		Assert.Equal("[gameScreen] P1 ###### P2 ######", Scene.Picture());
		Run(0.4f);
		Assert.Equal("[gameScreen] P1 F##### P2 H#####", Scene.Picture());
		Run(0.5f);
		Assert.Equal("[gameScreen] P1 FH#### P2 HH#### [roundoverScreen] P1 WINS P1 *-- 1 P2 --- 0", Scene.Picture());
		Assert.Contains("sfxFlip1 plays\n", output.ToString());
		Assert.Contains("charAnim1 trigger Flip1\ncharShadowAnim1 trigger Flip1\ntableAnim trigger Flip1", output.ToString());
		Assert.Contains("sfxDeath plays\ncharAnim2 trigger Death\ncharShadowAnim2 trigger Death\ntableAnim trigger Death3\ntableShadowAnim trigger Death", output.ToString());
		Assert.Equal(gameManager.GameState.roundover, gm.currentGameState);
	}

	[Fact]
	public void KeyOnRoundoverStartsNextRoundKeepingScores() {
		StartGame();
		Round("ASSSSS", "LLLLLL");
		Run(0.6f, KeyCode.Space);
		Assert.Equal("[gameScreen] P1 ...... P2 ......", Scene.Picture());
		Assert.Contains("P2 WINS P1 *-- 1 P2 *-- 1", Round("SSSSSS", "KLLLLL"));
	}

	[Fact]
	public void ThirdWinEndsGameAndKeyRestartsWithScoresReset() {
		StartGame();
		Round("ASSSSS", "LLLLLL");
		Run(0.6f, KeyCode.Space);
		Round("ASSSSS", "LLLLLL");
		Run(0.6f, KeyCode.Space);
		Assert.Contains("[gameoverScreen] P1 WINS GAME P1 *** P2 ---", Round("ASSSSS", "LLLLLL"));
		// The analytics stub prints each event field as key=value after the event name.
		Assert.Contains("Analytics CustomEvent gameOver numberOfRounds=3", output.ToString());
		Run(0.6f, KeyCode.Space);
		Assert.Equal(gameManager.GameState.game, gm.currentGameState);
		Assert.Contains("[roundoverScreen] P2 WINS P1 --- 0 P2 *-- 1", Round("SSSSSS", "KLLLLL"));
	}

	[Fact]
	public void PauseHoldsTheRevealUntilResumed() {
		StartGame();
		Moves("ASSSSS", "LLLLLL");
		Run(1.3f);
		// Pauses after 1.3 s, once the first step shows; the picture is expected to hold through 3
		// s of frames and finish 1 s after the second P.
		Run(0.5f, KeyCode.P);
		Assert.Equal(gameManager.GameState.paused, gm.currentGameState);
		Run(3f);
		Assert.Equal("[gameScreen] P1 F##### P2 H##### [pauseScreen]", Scene.Picture());
		Run(0.5f, KeyCode.P);
		Run(1f);
		Assert.Equal("[gameScreen] P1 FH#### P2 HH#### [roundoverScreen] P1 WINS P1 *-- 1 P2 --- 0", Scene.Picture());
	}

	[Fact]
	public void ViewportFitsCameraBetweenCorners() {
		// Empties the static scene left by earlier tests, since this test builds its own objects
		// instead of calling Scene.Build.
		Engine.Reset();
		Screen.width = Screen.height = 1000;
		GameObject source = new GameObject("source");
		// source is created first, so Camera.main resolves to it; at size 500 centred on (500,
		// 500), one world unit is one pixel of the 1000 by 1000 screen.
		source.AddComponent<Camera>().orthographicSize = 500;
		source.transform.localPosition = new Vector3(500, 500, 0);
		GameObject viewport = new GameObject("viewport");
		Camera cam = viewport.AddComponent<Camera>();
		UIViewport fit = viewport.AddComponent<UIViewport>();
		fit.topLeft = new GameObject("topLeft").transform;
		fit.topLeft.localPosition = new Vector3(100, 500, 0);
		fit.bottomRight = new GameObject("bottomRight").transform;
		fit.bottomRight.localPosition = new Vector3(300, 200, 0);
		fit.fullSize = 2;
		Engine.Frame(Step);
		// topLeft maps to pixel (100, 500) and bottomRight to (300, 200), so the expected rect
		// spans x 0.1 to 0.3 and y 0.2 to 0.5; the expected size 0.6 is fullSize 2 times the
		// height 0.3.
		Assert.Equal(new[] { 0.1f, 0.2f, 0.2f, 0.3f }, new[] { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height }, (a, b) => System.Math.Abs(a - b) < 1e-4f);
		Assert.Equal(0.6f, cam.orthographicSize, 4);
	}

	[Fact]
	public void ExampleCallsSetLabelAndPlayTweenOnce() {
		Build();
		Run(Step);
		uiManager ui = gm.GetComponent<uiManager>();
		ui.Example_SetLbl("hello");
		Assert.Equal("hello", ui.exampleLbl.text);
		ui.Example_PlayTween();
		Run(0.5f);
		Assert.Equal(100f, ui.exampleLbl.transform.localPosition.y);
		// EventDelegate.Execute drops one-shot delegates as it runs them, so an empty list is
		// expected once the tween has finished.
		Assert.Empty(ui.exampleTween.onFinished);
	}

	[Fact]
	public void RoundRules() {
		// A flip against a lead swaps it; the lone counter-flip then wins on a hold.
		StartGame();
		Assert.Contains("[roundoverScreen] P2 WINS P1 --- 0 P2 *-- 1", Round("ASSSSS", "LKLLLL"));
		// Two double flips from neutral draw at once.
		StartGame();
		Assert.Equal("[gameScreen] P1 FF#### P2 FF#### [roundoverScreen] DRAW P1 --- 0 P2 --- 0", Round("AASSSS", "KKLLLL"));
		// Six holds draw after the sixth step.
		StartGame();
		Assert.Equal("[gameScreen] P1 HHHHHH P2 HHHHHH [roundoverScreen] DRAW P1 --- 0 P2 --- 0", Round("SSSSSS", "LLLLLL"));
		// P1's fourth flip is a hold, so P2's counter-flip stands and wins; as a flip it would lose.
		StartGame();
		Assert.Contains("[roundoverScreen] P2 WINS P1 --- 0 P2 *-- 1", Round("AAAAAA", "LKLKLL"));
	}
}
