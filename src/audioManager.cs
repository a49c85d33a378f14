/*
 * Holds the assigned AudioSources for background music and each sound effect and starts the music
 * in Start; each public method plays exactly one source, so an unassigned field throws when its
 * method is called.
 */
using UnityEngine;

public class audioManager : MonoBehaviour {

	public AudioSource musicBG;
	public AudioSource sfxButton;
	public AudioSource sfxActionSelected;
	public AudioSource sfxFlip1;
	public AudioSource sfxFlip2;
	public AudioSource sfxDeath;
	public AudioSource sfxDraw;

	// Use this for initialization
	void Start () {
		PlayMusicBG();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayMusicBG() {
		musicBG.Play();
	}

	public void PlaySFXButton() {
		sfxButton.Play();
	}

	public void PlaySFXActionSelected() {
		sfxActionSelected.Play();
	}

	public void PlaySFXFlip1() {
		sfxFlip1.Play();
	}

	public void PlaySFXFlip2() {
		sfxFlip2.Play();
	}


	public void PlaySFXDeath() {
		sfxDeath.Play();
	}
	public void PlaySFXDraw() {
		sfxDraw.Play();
	}
}
