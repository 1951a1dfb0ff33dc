/*
 * Turns one player's attack and drag buttons into actions and opens the PlayerHit hitboxes that
 * apply them. Punch and stun open the hitbox on the facing side. Holding the drag axis opens both
 * hitboxes and switches the current movement or jump action to its drag variant. Releasing the
 * drag closes both hitboxes, lets go of any dragged player and resets the action.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    public PlayerHit    HitR;
    public PlayerHit    HitL;

    /// <summary>
    /// True while the drag axis is held; it makes the release branch run once per drag.
    /// </summary>
    private bool        drag = false;

    /* 
     *
     * PRIVATE STUFF 
     *
     */
    private Player      playerScript;
    /// <summary>
    /// These flags are cleared only in StopAnim, which runs when a drag ends. Until then the
    /// matching action is re-asserted every frame and the button cannot start another attack.
    /// </summary>
    private bool        isOnAttack = false;
    private bool        tryToStun = false;
    private string      _name;

    // Use this for initialization
    void Start ()
    {
        playerScript = transform.GetComponent<Player>();
        _name = transform.name;
        HitR.gameObject.SetActive(false);
        HitL.gameObject.SetActive(false);
    }
   
    // Update is called once per frame
    void Update ()
    {
        if (Player.paused == true) return;

        if (!HitL || !HitR)
            return;

        if(playerScript.action == PlayerAction.E_STUN)
        {
            return;
        }

        // Buttons and axes are named by prefixing this object's name, so each player reads only
        // its own inputs.
        if (Input.GetButtonDown(_name + "Fire1") && isOnAttack == false)
        {
            playerScript.action = PlayerAction.E_ATTACK_PUNCH;
            isOnAttack = true;
            if (playerScript.dir == PlayerDir.E_RIGHT)
                SetActiveRight(1);
            else
                SetActiveLeft(1);
            SoundManager.Instance.PlayKickEmpty(transform.name);
        }
        else if (isOnAttack == true)
        {
            playerScript.action = PlayerAction.E_ATTACK_PUNCH;
        }

        if (Input.GetButtonDown(_name + "Fire2") && tryToStun == false)
        {
            playerScript.action = PlayerAction.E_ATTACK_STUN;
            tryToStun = true;
            if (playerScript.dir == PlayerDir.E_RIGHT)
                SetActiveRight(1);
            else
                SetActiveLeft(1);
        }
        else if (tryToStun == true)
        {
            playerScript.action = PlayerAction.E_ATTACK_STUN;

        }

        // Only a fully held axis, at or beyond plus or minus 1, counts as dragging.
        if (Input.GetAxis(_name + "Drag") >= 1.0f || Input.GetAxis(_name + "Drag") <= -1.0f)
        {
            drag = true;
            SetActiveRight(1);
            SetActiveLeft(1);
            if (playerScript.action == PlayerAction.E_MOVE)
            {
                playerScript.action = PlayerAction.E_DRAG_MOVE;
            }
            else if (playerScript.action == PlayerAction.E_JUMP_DOWN)
            {
                playerScript.action = PlayerAction.E_DRAG_JUMP_DOWN;
            }
            else if (playerScript.action == PlayerAction.E_JUMP_UP)
            {
                playerScript.action = PlayerAction.E_DRAG_JUMP_UP;
            }
            else if (playerScript.action == PlayerAction.E_JUMP_START)
            {
                playerScript.action = PlayerAction.E_DRAG_JUMP_START;
            }
            else if (playerScript.action == PlayerAction.E_JUMP_FINISH)
            {
                playerScript.action = PlayerAction.E_DRAG_JUMP_FINISH;
            }
            else
            {
                playerScript.action = PlayerAction.E_DRAG;
            }
        }
        else if (drag == true)
        {
            SetActiveRight(0);
            SetActiveLeft(0);
            drag = false;
            // Clears both attack flags and puts the action back to idle.
            StopAnim();
        }
    }

    void SetActiveRight(int i)
    {
        bool check = true;

        // A value of 0 closes the hitbox and releases any grabbed player; any other value opens
        // it.
        if (i == 0)
        {
            check = false;
        }

        HitR.gameObject.SetActive(check);
        HitR.enabled = check;
        if (!check)
            HitR.ReleasePlayer();
    }

    void SetActiveLeft(int i)
    {
        bool check = true;

        if (i == 0)
        {
            check = false;
        }

        HitL.gameObject.SetActive(check);

        if (!check)
            HitL.ReleasePlayer();
    }

    void StopAnim()
    {
        isOnAttack = false;
        tryToStun = false;

        playerScript.resetAction();
    }
}
