/*
 * Hitbox owned by a player that applies the owner's current action to an opposing player it
 * touches. A punch adds the owner's damage to their stun, a stun attack stuns them once their stun
 * is high enough, and a drag action grabs them. After a punch or stun attempt the hitbox turns
 * itself off, so one opening lands one hit. Update then carries a grabbed, stunned player at a
 * fixed horizontal distance behind the owner and lets go when the stun ends.
 */
using UnityEngine;

public class PlayerHit : MonoBehaviour
{
    /// <summary>
    /// Stun must exceed this value: with 5, a target at 6 is stunned and one at 5 is not.
    /// </summary>
    [SerializeField] private float TMP_MiniStun = 5.0f;
    private Player              player;
    private PlayerMove          move;
    private Player              otherPlayer;
    private GameObject dragged;
    /// <summary>
    /// Horizontal gap captured at grab time; it is kept positive so that facing decides the side.
    /// </summary>
    private Vector3             dist;

    // Use this for initialization
    void Start ()
    {
        player = gameObject.GetComponentInParent<Player>();
        move = gameObject.GetComponentInParent<PlayerMove>();
        ReleasePlayer();
    }

    // Update is called once per frame
    void Update () {
        if (Player.paused == true) return;

        if (player == false) return;

        // With no grab, this clears state; the drag sound is left to the hitbox that holds the grab,
        // since a drag opens both hitboxes.
        if(!dragged || !otherPlayer)
        {
            dragged = null;
            otherPlayer = null;
            return;
        }

        // Drag actions are taken to be the contiguous enum range from E_DRAG to
        // E_DRAG_JUMP_FINISH.
        if (dragged && player.action >= PlayerAction.E_DRAG && player.action <= PlayerAction.E_DRAG_JUMP_FINISH && otherPlayer.action == PlayerAction.E_STUN)
        {
            if (player.dir == PlayerDir.E_RIGHT)
            {
                // Keeps the dragged player behind the owner: with the owner at x 0 and a gap of
                // 1.5, facing right puts them at -1.5 and facing left puts them at 1.5.
                dragged.transform.position = player.transform.position - dist;
            }
            else
            {
                dragged.transform.position = player.transform.position + dist;
            }
            // The drag sound plays only while the owner is moving with the drag.
            if (player.action != PlayerAction.E_DRAG_MOVE)
            {
                SoundManager.Instance.StopDrag();
            }
            else
            {
                SoundManager.Instance.PlayDrag();
            }
        }
        else if (dragged && player.action >= PlayerAction.E_DRAG && player.action <= PlayerAction.E_DRAG_JUMP_FINISH)
        {
            SoundManager.Instance.StopDrag();
            // The grabbed player is no longer stunned while still being dragged, so the grab ends.
            ReleasePlayer();
        }
    }

    public void ReleasePlayer()
    {
        if (dragged)
        {
            PlayerMove playerMove = dragged.GetComponent<PlayerMove>();
            if (playerMove)
            {
                // Tells that player's PlayerMove it is no longer held.
                playerMove.isDrag = false;
            }
            SoundManager.Instance.StopDrag();
        }
        dragged = null;
        otherPlayer = null;
    }

    void OnTriggerStay2D(Collider2D col)
    {
        // An airborne owner lands nothing.
        if (move.isGrounded == false) return;

        // Same-tag colliders and trigger colliders, such as other hitboxes, are ignored.
        if (col.transform.tag != transform.tag && col.isTrigger == false)
        {
            // A solid collider without a player, such as a wall, leaves the grab and the hitbox as
            // they are.
            Player hitPlayer = col.GetComponent<Player>();
            if (hitPlayer)
            {
                otherPlayer = hitPlayer;
                if (player.action == PlayerAction.E_ATTACK_PUNCH)
                {
                    otherPlayer.percentStun += player.damage;
                    SoundManager.Instance.PlayKickHit(player.transform.name);
                }
                else if (player.action == PlayerAction.E_ATTACK_STUN && otherPlayer.percentStun > TMP_MiniStun)
                {
                    // Unlike the enter path, this path neither puts the body to sleep nor plays a
                    // sound.
                    otherPlayer.action = PlayerAction.E_STUN;
                }
                else if (player.action >= PlayerAction.E_DRAG && player.action <= PlayerAction.E_DRAG_JUMP_FINISH)
                {
                    if (!dragged)
                    {
                        dragged = col.gameObject;
                        dist = dragged.transform.position - player.transform.position;
                        dist = new Vector3(Mathf.Abs(dist.x), 0, 0);
                        PlayerMove playerMove = dragged.GetComponent<PlayerMove>();
                        if (playerMove)
                        {
                            playerMove.isDrag = true;
                        }
                    }
                    // Returns before the deactivation below so the hitbox stays open to hold the
                    // grab.
                    return;
                }
                // Reached after a punch or a stun attempt, whether or not the stun landed, and
                // also when the owner is in no attack or drag action.
                gameObject.SetActive(false);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (move.isGrounded == false) return;

        if (col.transform.tag != transform.tag && col.isTrigger == false)
        {
            Player hitPlayer = col.GetComponent<Player>();
            if (hitPlayer)
            {
                otherPlayer = hitPlayer;
                if (player.action == PlayerAction.E_ATTACK_PUNCH)
                {
                    otherPlayer.percentStun += player.damage;
                    SoundManager.Instance.PlayKickHit(player.transform.name);
                }
                else if (player.action == PlayerAction.E_ATTACK_STUN && otherPlayer.percentStun > TMP_MiniStun)
                {
                    otherPlayer.action = PlayerAction.E_STUN;
                    // Puts the stunned player's body to sleep; Player.CheckStun wakes it when the
                    // stun ends.
                    otherPlayer.GetComponent<Rigidbody2D>().Sleep();
                    SoundManager.Instance.PlayKickStun(player.transform.name);
                }
                else if (player.action >= PlayerAction.E_DRAG && player.action <= PlayerAction.E_DRAG_JUMP_FINISH)
                {
                    if (!dragged)
                    {
                        dragged = col.gameObject;
                        dist = dragged.transform.position - player.transform.position;
                        dist = new Vector3(Mathf.Abs(dist.x), 0, 0);
                        PlayerMove playerMove = dragged.GetComponent<PlayerMove>();
                        if (playerMove)
                        {
                            playerMove.isDrag = true;
                        }
                    }
                    return;
                }
                gameObject.SetActive(false);
            }
        }
    }   
}
