/*
 * Relays game events to Animator triggers, pairing each call on a character or the table with the
 * same kind of call on its shadow animator so both copies move together. The round simulation
 * fires these methods; a counter-flip uses the Flip2 trigger, and ResetAll returns all six
 * animators to their starting poses between rounds.
 */
using UnityEngine;

public class animManager : MonoBehaviour {
	public Animator charAnim1;
	public Animator charAnim2;
	public Animator tableAnim;
	public Transform tableTrans;

	public Animator charShadowAnim1;
	public Animator charShadowAnim2;
	public Animator tableShadowAnim;
	public Transform tableShadowTrans;

	void Start() {
	}

	void Update() {
	}

	public void FlipDraw() { 	//flip
		charAnim1.SetTrigger("Flip1");
		charAnim2.SetTrigger("Flip1");
		tableAnim.SetTrigger("Draw");

		charShadowAnim1.SetTrigger("Flip1");
		charShadowAnim2.SetTrigger("Flip1");
		tableShadowAnim.SetTrigger("Draw");
	}

	public void P1Flip1() {//p1 flip
		charAnim1.SetTrigger("Flip1");

		charShadowAnim1.SetTrigger("Flip1");
	}

	public void P2Flip1() { //p2 flip
		charAnim2.SetTrigger("Flip1");

		charShadowAnim2.SetTrigger("Flip1");
	}

	public void TableFlip1() { //table center push first
		tableAnim.SetTrigger("Flip1");

		tableShadowAnim.SetTrigger("Flip1");
	}

	public void TableFlip2() { //table flips
		tableAnim.SetTrigger("Flip2");

		tableShadowAnim.SetTrigger("Flip2");
	}

	public void TableDeath() {
		tableAnim.SetTrigger("Death3");

		tableShadowAnim.SetTrigger("Death");
	}

	public void P1CounterFlip() { //p1 flip
		charAnim1.SetTrigger("Flip2");

		charShadowAnim1.SetTrigger("Flip2");
	}

	public void P2CounterFlip() { //p2 flip
		charAnim2.SetTrigger("Flip2");

		charShadowAnim2.SetTrigger("Flip2");
	}

	public void P1Death() {
		charAnim1.SetTrigger("Death");

		charShadowAnim1.SetTrigger("Death");
	}

	public void P2Death() {
		charAnim2.SetTrigger("Death");

		charShadowAnim2.SetTrigger("Death");
	}

	/// <summary>
	/// Mirrors the table and its shadow on the x axis: true gives scale (-1,1,1) for a player 1
	/// flip, and false restores (1,1,1).
	/// </summary>
	public void SwapTableDirection(bool p1) { //P1 = true, P2 = false
		if(p1) {
			tableTrans.localScale = new Vector3(-1,1,1);
			tableShadowTrans.localScale = new Vector3(-1,1,1);
		}
		else {
			tableTrans.localScale = new Vector3(1,1,1);
			tableShadowTrans.localScale = new Vector3(1,1,1);
		}
	}

	/// <summary>
	/// Sends Revive to all six animators, so the characters and table leave their death poses
	/// before the next round.
	/// </summary>
	public void ResetAll() {
		charAnim1.SetTrigger("Revive");
		charAnim2.SetTrigger("Revive");
		tableAnim.SetTrigger("Revive");

		charShadowAnim1.SetTrigger("Revive");
		charShadowAnim2.SetTrigger("Revive");
		tableShadowAnim.SetTrigger("Revive");
	}
}
