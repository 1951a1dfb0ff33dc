/*
 * Runs the two-player ready screen. Each player's vertical button toggles their ready state and
 * indicators. Once both are ready, a start button plays the fight sound and loads levelIndex one
 * second later.
 */
using UnityEngine;
using System.Collections;

public class NewGame : MonoBehaviour {

	private bool player1Ready = false;
	private bool player2Ready = false;
	[SerializeField]
	private GameObject p1Ready;
	[SerializeField]
	private GameObject p2Ready;
	[SerializeField]
	private GameObject p1Wait;
	[SerializeField]
	private GameObject p2Wait;
	[SerializeField]
	private GameObject start;
	public AudioSource selectP1;
	public AudioSource selectP2;
	public AudioSource unselect;
	public AudioSource fight;
	[SerializeField]
	private int levelIndex = 1;
	// Use this for initialization
	void Start () {
		if (!p1Ready || !p2Ready || !p1Wait || !p2Wait)
			Debug.LogError ("Initialize UI New game Error !");
	
	}
	
	// Update is called once per frame
	void Update () {

		// Each press flips the state, so a second press withdraws readiness.
		if (Input.GetButtonDown ("Player1Vertical")) {
			player1Ready = !player1Ready;
			p1Ready.SetActive (player1Ready);
			p1Wait.SetActive (!player1Ready);
			if(player1Ready)
			{
				selectP1.Play ();
			}
			else
			{
				unselect.Play ();
			}
		}
		if (Input.GetButtonDown ("Player2Vertical")) {
			player2Ready = !player2Ready;
			p2Ready.SetActive (player2Ready);
			p2Wait.SetActive (!player2Ready);
			if(player2Ready)
			{
				selectP2.Play ();
			}
			else
			{
				unselect.Play ();
			}
		}
		// The start prompt is refreshed every frame, so it hides again as soon as either player
		// unreadies.
		if (player1Ready && player2Ready) {
			start.SetActive (true);
			if(Input.GetButtonDown ("Start") || Input.GetButtonDown ("StartPlayer1") || Input.GetButtonDown ("StartPlayer2"))
			{
				fight.Play ();
				// Started by name so LaunchLevel runs after the one-second delay, which is
				// measured in scaled time.
				StartCoroutine("Wait");
			}
		} else {
			start.SetActive(false);
		}
	}

	IEnumerator Wait() 
	{
		yield return new WaitForSeconds(1.0F);
		LaunchLevel ();
	}
	public void LaunchLevel () {
		Application.LoadLevel (levelIndex);
	}

}
