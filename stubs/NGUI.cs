// Stand-in for NGUI, which can't be had here: widgets that hold an alpha or a text, tweens that run
// on unscaled time, and the event delegates and UICamera selection that src/ uses. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public class UIWidget : MonoBehaviour {
	public float alpha = 1f;
}

public class UISprite : UIWidget {
}

public class UILabel : UIWidget {
	public string text = "";
}

public static class UICamera {
	public static GameObject selectedObject;
}

public class EventDelegate {
	public delegate void Callback();

	Callback callback;
	bool oneShot;

	public static void Add(List<EventDelegate> list, Callback callback, bool oneShot) {
		list.Add(new EventDelegate { callback = callback, oneShot = oneShot });
	}

	/// <summary>
	/// Runs every delegate in the list, removing the one-shot ones first.
	/// </summary>
	public static void Execute(List<EventDelegate> list) {
		foreach(EventDelegate d in list.ToArray()) {
			if(d.oneShot) {
				list.Remove(d);
			}
			d.callback();
		}
	}
}

/// <summary>
/// A plain tween: moves its factor between 0 (start) and 1 (end) over duration seconds of unscaled
/// time, so it runs while the game is paused, and runs onFinished on reaching either end. Played
/// toward the end it already stands at, it finishes again on its next update.
/// </summary>
public class UITweener : MonoBehaviour {
	public float duration = 0.25f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;
	Direction direction = Direction.Forward;
	bool playing;

	public void PlayForward() {
		Play(true);
	}

	public void PlayReverse() {
		Play(false);
	}

	public void Play(bool forward) {
		direction = forward ? Direction.Forward : Direction.Reverse;
		playing = true;
	}

	protected void Update() {
		if(!playing) {
			return;
		}
		factor = System.Math.Clamp(factor + (int)direction * Time.unscaledDeltaTime / duration, 0f, 1f);
		OnUpdate(factor);
		if(factor == (direction == Direction.Forward ? 1f : 0f)) {
			playing = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected virtual void OnUpdate(float factor) {
	}
}

public class TweenAlpha : UITweener {
	public float from = 0f;
	public float to = 1f;

	protected override void OnUpdate(float factor) {
		GetComponent<UIWidget>().alpha = from + (to - from) * factor;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) {
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

/// <summary>
/// Plays the tweens on its own object, forward or in reverse.
/// </summary>
public class UIPlayTween : MonoBehaviour {
	public void Play(bool forward) {
		foreach(UITweener tween in gameObject.GetComponents<UITweener>()) {
			tween.Play(forward);
		}
	}
}
