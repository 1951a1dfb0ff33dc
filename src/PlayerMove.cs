/*
 * Drives one player's horizontal movement, jumping and grounding from input named after this
 * object. Each frame, unless paused or stunned, it resets the action and rebuilds it from movement
 * and then from air state or a jump; because the action property only rises, the highest state set
 * wins. Platform triggers set isGrounded and whether the surface is tilted, which decides whether
 * the player may slide. PlayerHit reads isGrounded and sets isDrag.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    [SerializeField]    float speed = 4.0f;
    [SerializeField]    float jump = 400.0f;

    public bool isDrag = false;

    /* 
     *
     * PRIVATE STUFF 
     *
     */
    private Rigidbody2D rigid;
    /// <summary>
    /// True on a rotated platform. Horizontal velocity is then zeroed only once per stop, so the
    /// player can slide afterwards.
    /// </summary>
    private bool        canSlide = false;
    [SerializeField]    public bool        isGrounded = false;
    private bool        stopMove = false;
    private Player      playerScript;
    private string      _name;

	// Use this for initialization
	void Start ()
    {
        rigid = transform.GetComponent<Rigidbody2D>();
        playerScript = transform.GetComponent<Player>();
        _name = transform.name;
	}

	// Update is called once per frame
	void Update ()
    {
        if (Player.paused == true) return;

        if (!rigid || !playerScript)
        {
            // Disables the whole player object when its body or its Player component is missing.
            gameObject.SetActive(false);
            Debug.Log("error Ridigbody2D / PlayerScript");
            return;
        }

        if (playerScript.action == PlayerAction.E_STUN)
        {
            // A stunned player is halted on the ground unless dragged, so a dragger can move them;
            // on a slope this happens once and sliding follows.
            if (canSlide == false || stopMove == false)
            {
                if(isGrounded == true && isDrag == false)
                {
                    stopMove = true;
                    rigid.velocity = new Vector2(0, rigid.velocity.y);
                }
            }
            return;
        }

        // Clears the action so this frame's movement and jump states can set it afresh despite the
        // rising-only setter.
        playerScript.resetAction();

        HorizontalMove();
        ClampVelocity();
        CheckJump();
    }

    void HorizontalMove()
    {
        string axisToCheck = _name + "Horizontal";
        // Only a full deflection counts. Velocity gains speed each frame and ClampVelocity caps
        // it: with a speed of 4 and a velocity of -4, pressing right gives 0 and then 4 on the
        // next frame.
        if (Input.GetAxis(axisToCheck) >= 1.0f)
        {
            rigid.velocity += new Vector2(speed, 0);
            playerScript.dir = PlayerDir.E_RIGHT;
            playerScript.action = PlayerAction.E_MOVE;
            stopMove = false;
        }
        else if (Input.GetAxis(axisToCheck) <= -1.0f)
        {
            rigid.velocity += new Vector2(-speed, 0);
            playerScript.dir = PlayerDir.E_LEFT;
            playerScript.action = PlayerAction.E_MOVE;
            stopMove = false;
        }
        else
        {
            if (canSlide == false || stopMove == false)
            {
                stopMove = true;
                rigid.velocity = new Vector2(0, rigid.velocity.y);
            }
            playerScript.action = PlayerAction.E_IDLE;
        }
    }

    void ClampVelocity()
    {
        if (rigid.velocity.x > speed)
        {
            rigid.velocity = new Vector2(speed, rigid.velocity.y);
        }
        if (rigid.velocity.x < -speed)
        {
            rigid.velocity = new Vector2(-speed, rigid.velocity.y);
        }
    }

    void CheckJump()
    {
        if(isGrounded == false)
        {
            if(rigid.velocity.y < 0.0f)
            {
                playerScript.action = PlayerAction.E_JUMP_DOWN;
            }
            else
            {
                playerScript.action = PlayerAction.E_JUMP_UP;
            }
        }

        if (Input.GetAxis(_name + "Vertical") >= 1.0f && isGrounded == true)
        {
            playerScript.action = PlayerAction.E_JUMP_START;
            SoundManager.Instance.PlayJump(_name);
            // Zeroing vertical velocity first gives every jump the same height, whether the player
            // was falling or rising.
            rigid.velocity = new Vector2(rigid.velocity.x, 0);
            rigid.AddForce(new Vector2(0, jump));
            // Set at once so that later frames count as airborne until a platform trigger sets it
            // again.
            isGrounded = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.tag.Equals("Platform"))
        {
            playerScript.action = PlayerAction.E_JUMP_FINISH;
            isGrounded = true;
            // Landing stops horizontal motion.
            rigid.velocity = new Vector2(0, rigid.velocity.y);
            // A quaternion's z component is nonzero for any rotation about z, so any tilted
            // platform allows sliding.
            if (col.transform.rotation.z != 0.0f)
            {
                canSlide = true;
            }
            else
            {
                canSlide = false;
            }
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.transform.tag.Equals("Platform"))
        {
            isGrounded = true;
            if (col.transform.rotation.z != 0.0f)
            {
                canSlide = true;
            }
            else
            {
                canSlide = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.transform.tag.Equals("Platform"))
        {
            isGrounded = false;
            canSlide = false;
        }
    }
}
