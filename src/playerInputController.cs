using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reads the four per-player buttons while control is enabled; each player gets at most one move
/// per frame, with flip taking priority over hold.
/// </summary>
public class playerInputController : MonoBehaviour {
	bool canControl = false;
	gameManager GM;
	
	void Awake() {
		GM = GetComponent<gameManager>();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(canControl) {
			//Fire button 1 (flip)
			if(Input.GetButtonDown("Fire1_1")) {
				GM.SetPlayerAction(1, true);
			}

			//Fire button 2 (no flip)
			else if(Input.GetButtonDown("Fire2_1")) {
				GM.SetPlayerAction(1, false);
			}

			//Fire button 1 (flip)
			if(Input.GetButtonDown("Fire1_2")) {
				GM.SetPlayerAction(2, true);
			}

			//Fire button 2 (no flip)
			else if(Input.GetButtonDown("Fire2_2")) {
				GM.SetPlayerAction(2, false);
			}
		}
	}

	public void SetCanControl(bool can) {
		canControl = can;
	}

	public void DelaySetCanControl(bool can, float delay) {
		StartCoroutine( WaitAndSetCanControl(can, delay) );
	}

	/// <summary>
	/// Uses scaled time, so a pause with timeScale 0 holds the unlock back.
	/// </summary>
	IEnumerator WaitAndSetCanControl(bool can, float waitTime) {
		yield return new WaitForSeconds(waitTime);
		SetCanControl(can);
	}
}
