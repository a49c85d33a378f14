/*
 * Shows one action slot in stages using NGUI sprites and tweens: Reset covers it at half scale,
 * SetAction plays the set tween and makes the flip or idle sprite visible, and RevealAction then
 * RevealPart2 play the two reveal tweens, the second also hiding the cover.
 */
using UnityEngine;

public class ActionUI_Script : MonoBehaviour {
	public UISprite blankSprite;
	public UISprite coverSprite;
	public UISprite flipSprite;
	public UISprite idleSprite;
	public UILabel actionLbl;
	public UIPlayTween setActionTween;
	public UIPlayTween revealActionTween1;
	public UIPlayTween revealActionTween2;
	public Color unchosenCoverColour, chosenCoverColour;
	public string skipText, flipText;

	
	void Awake () {
		// Children are found by exact name, so a renamed or missing child fails here, before Reset
		// hides the flip and idle sprites.
		blankSprite = transform.FindChild("BlankCover").GetComponent<UISprite>();
		coverSprite = transform.FindChild("ActionCover").GetComponent<UISprite>();
		flipSprite = transform.FindChild("Action_Flip").GetComponent<UISprite>();
		idleSprite = transform.FindChild("Action_Idle").GetComponent<UISprite>();
		setActionTween = transform.GetComponent<UIPlayTween>();
		revealActionTween1 = transform.FindChild("TweenContainerReveal1").GetComponent<UIPlayTween>();
		revealActionTween2 = transform.FindChild("TweenContainerReveal2").GetComponent<UIPlayTween>();
		Reset();
	}
	
	
	void Start () {
	}

	void Update () {
	}

	public void RevealAction()
	{
		revealActionTween1.Play(true);
	}

	public void RevealPart2()
	{
		coverSprite.alpha = 0;
		revealActionTween2.Play(true);
	}

	public void Reset () {
		transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		flipSprite.alpha = 0;
		idleSprite.alpha = 0;
		coverSprite.alpha = 1;
		blankSprite.alpha = 1;
	}

	/// <summary>
	/// Each call only raises an alpha, so without Reset between rounds both the flip and idle
	/// sprites can end up visible.
	/// </summary>
	public void SetAction(bool isPicked) {
		blankSprite.alpha = 0;
		setActionTween.Play(true);

		if(isPicked) {
			flipSprite.alpha = 1;
		}
		else {
			idleSprite.alpha = 1;
		}
	}
}
