/*
 * Drives the menu screens. The panel callbacks show one sub-panel and hide the main menu. Update
 * returns to the main menu on any cancel button and plays a move sound when the event system's
 * selection changes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Menu : MonoBehaviour {
	[SerializeField]
	private GameObject mainMenu;
	[SerializeField]
	private GameObject tuto;
	[SerializeField]
	private GameObject credits;
	[SerializeField]
	private GameObject newGame;
	public AudioSource sMenu;
	public AudioSource sCredit;
	public AudioSource sMenuDeplacement;
	public AudioSource sUnselect;
	public EventSystem eventSystem;
	GameObject selection;
	void Start () {
		selection = eventSystem.currentSelectedGameObject;
	}
	void Update () {
		// Any cancel button from either player resets to the main menu, whichever panel is open.
		if (Input.GetButtonDown ("Player1Fire2") || Input.GetButtonDown ("Player2Fire2") || Input.GetButtonDown("Cancel")) {
			// Checked before credits is hidden below, so the music swaps back only when leaving
			// the credits.
			if(credits && credits.activeInHierarchy)
			{
				sCredit.Stop ();
				sMenu.Play ();
			}		
			if(mainMenu)
			{
				mainMenu.SetActive (true);
			}
			if(tuto)
			{
				tuto.SetActive(false);
			}
			if(credits)
			{
				credits.SetActive(false);
			}
			if(newGame)
			{
				newGame.SetActive(false);
			}
			if(sUnselect)
			{
				sUnselect.Play ();
			}
		}
		if (mainMenu.activeInHierarchy) {
			// The new selection is only recorded while the move sound is idle, so a change made
			// during playback is picked up after it ends.
			if(!sMenuDeplacement.isPlaying && selection != eventSystem.currentSelectedGameObject)
			{
				if(selection)
				{
					sMenuDeplacement.Play();
				}
				selection = eventSystem.currentSelectedGameObject;
			}
		}
	}

	public void MainMenu () {
		Application.LoadLevel (0);
		Time.timeScale = 1;
		Player.paused = false;
	}

	public void NewGame (bool display) {
		mainMenu.SetActive (!display);
		newGame.SetActive (display);
	}

	public void Tuto (bool display) {
		mainMenu.SetActive (!display);
		tuto.SetActive (display);
	}

	public void Credits (bool display) {
		mainMenu.SetActive (!display);
		credits.SetActive (display);
	}

	public void QuitGame () {
		Application.Quit ();
	}
}
