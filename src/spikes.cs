/*
 * Tracks up to two players inside the trigger. While active is set, it adds stunValue to each
 * one's percentStun every frame and plays the spikes sound once per activation per player.
 */
using UnityEngine;

public class spikes : MonoBehaviour {
	
	private Player player1 = null;
	private Player player2 = null;
	[SerializeField]
	private float stunValue = 2f;
	private BoxCollider2D collider;
	public bool active = false;
	bool p1Active = false;
	bool p2Active = false;
	// Use this for initialization
	void Start () {
		collider = GetComponent<BoxCollider2D>();
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		if (LayerMask.LayerToName (col.gameObject.layer) == "Player") {
			Player player = col.GetComponentInParent<Player> ();
			if (player) {
				// A new player fills the first free slot, a player already held in either slot is
				// ignored, and a third is dropped.
				if (player != player2 && player1 == null)
					player1 = player;
				else {
					if(player2 == player || player1 == player)
						return;
					else if(player != player2 && player2 == null)
						player2 = player;
				}			
			}
		}
	}
	void OnTriggerExit2D(Collider2D col) {
		if (LayerMask.LayerToName (col.gameObject.layer) == "Player") {
			Player player = col.GetComponentInParent<Player> ();
			if (player) {
				if(player2 == player)
				{
					player2 = null;
				}
				else if(player1 == player)
				{
					player1 = null;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (player1 != null && active) {
			// Added per frame, so at 60 frames per second and the default 2 this gives 120 per
			// second.
			player1.percentStun = stunValue + player1.percentStun;
			if(!p1Active)
			{
				SoundManager.Instance.PlaySpikes(player1.transform.name);
			}
			p1Active = true;
		}
		if (player2 != null && active) {
			player2.percentStun = stunValue + player2.percentStun;
			if(!p2Active)
			{
				SoundManager.Instance.PlaySpikes(player2.transform.name);
			}
			p2Active = true;
		}
		if(!active)
		{
			// Clearing the flags lets the sound play again the next time the spikes activate.
			p1Active = p2Active = false;
		}
	}
}
