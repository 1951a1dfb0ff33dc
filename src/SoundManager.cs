using UnityEngine;

/// <summary>
/// Plays the game's sounds; each caller passes a player's GameObject name, and a name containing
/// "1" is player 1, as RitualZone reads it, anything else player 2.
/// </summary>
public class SoundManager : MonoSingleton<SoundManager>
{
    [SerializeField] AudioSource jumpP1;
    [SerializeField] AudioSource jumpP2;
    [SerializeField] AudioSource kickEmptyP1;
    [SerializeField] AudioSource kickEmptyP2;
    [SerializeField] AudioSource kickHitP1;
    [SerializeField] AudioSource kickHitP2;
    [SerializeField] AudioSource kickStunP1;
    [SerializeField] AudioSource kickStunP2;
    [SerializeField] AudioSource maxStunP1;
    [SerializeField] AudioSource maxStunP2;
    // Item sounds: index 0 is strength (DamageBonus), 1 is life (StunBonus).
    [SerializeField] AudioSource strengthP1;
    [SerializeField] AudioSource strengthP2;
    [SerializeField] AudioSource lifeP1;
    [SerializeField] AudioSource lifeP2;
    [SerializeField] AudioSource spikesP1;
    [SerializeField] AudioSource spikesP2;
    [SerializeField] AudioSource exorcismeP1;
    [SerializeField] AudioSource exorcismeP2;
    [SerializeField] AudioSource drag;

    private AudioSource ForPlayer(string name, AudioSource player1, AudioSource player2)
    {
        return name.Contains("1") ? player1 : player2;
    }

    public void PlayJump(string name)
    {
        ForPlayer(name, jumpP1, jumpP2).Play();
    }

    public void PlayKickEmpty(string name)
    {
        ForPlayer(name, kickEmptyP1, kickEmptyP2).Play();
    }

    public void PlayKickHit(string name)
    {
        ForPlayer(name, kickHitP1, kickHitP2).Play();
    }

    public void PlayKickStun(string name)
    {
        ForPlayer(name, kickStunP1, kickStunP2).Play();
    }

    public void PlayMaxStun(string name)
    {
        ForPlayer(name, maxStunP1, maxStunP2).Play();
    }

    public void PlayItem(string name, int item)
    {
        if (item == 0)
            ForPlayer(name, strengthP1, strengthP2).Play();
        else
            ForPlayer(name, lifeP1, lifeP2).Play();
    }

    public void PlaySpikes(string name)
    {
        ForPlayer(name, spikesP1, spikesP2).Play();
    }

    public void PlayExorcisme(string name)
    {
        ForPlayer(name, exorcismeP1, exorcismeP2).Play();
    }

    // Called every frame of a drag, so the sound is only started when it is not already playing.
    public void PlayDrag()
    {
        if (!drag.isPlaying)
            drag.Play();
    }

    public void StopDrag()
    {
        drag.Stop();
    }
}
