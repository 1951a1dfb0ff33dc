/*
 * Holds one fighter's state: facing, current action, stun level, damage with any bonus, and the
 * pause flag shared by every player and script. Other scripts write the action through a property
 * that only lets it rise, and lower it through resetAction. Update handles the pause button,
 * drains stun while stunned and pushes direction and action to the animator.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public int spearAmunition = 0;
    public PlayerDir dir = PlayerDir.E_LEFT;
   
    [SerializeField] GameObject pauseMenu;
    [SerializeField] GameObject HUD;
    [SerializeField] PlayerAction Action;
    [SerializeField] private float PercentStun;
    [SerializeField] float Damage = 1.0f;

    public float maxStun = 10.0f;
    [SerializeField] float unStunFactor = 1.0f;
    // Bonus variables
    float DamageBonus = 0.0f;
    public Bonus activeBonus;

    /// <summary>
    /// Static, so one player's pause stops both players and every script that checks the flag.
    /// </summary>
    public static bool paused = false;


    // Animation related
    Animator animator;
    [SerializeField] ParticleSystem lifeEffect;
    [SerializeField] ParticleSystem strengthEffect;


    /*
     *  Properties & Methods 
     */
    public PlayerAction action
    {
        get { return Action; }
        // An action replaces the current one only if its enum value is greater; lowering it needs
        // resetAction or a direct field write.
        set { Action = value > Action ? value : Action; }
    }
    public float percentStun
    {
        get { return PercentStun; }
        set { setPercentStun(value); }
    }
    public float damage
    {
        // Base damage plus the current damage bonus.
        get { return Damage + damageBonus; }
        private set { damage = value; }
    }
    public float damageBonus
    {
        get { return DamageBonus; }
        set { DamageBonus = value; }
    }


    /*
     *  Main method of the script 
     */
    private void Start()
    {
        dir = PlayerDir.E_LEFT;
        action = PlayerAction.E_IDLE;
        animator = transform.GetComponent<Animator>();
        animator.SetInteger("dir", (int)PlayerDir.E_LEFT);
        animator.SetInteger("action", (int)action);
        if (!pauseMenu)
        {
            Debug.LogError("Pause menu not linked (" + name + ")");
        }
        if (!HUD)
        {
            Debug.LogError("HUD menu not linked (" + name + ")");
        }
    }

    public void ResumeGame()
    {
        // Toggles the shared flag; Update calls this only while paused, so the flag ends up false.
        paused = !paused;
        pauseMenu.SetActive(false);
        HUD.SetActive(true);
        Time.timeScale = 1.0f;
    }

    public void Pause()
    {
        paused = !paused;
        HUD.SetActive(false);
        pauseMenu.SetActive(true);
        // A time scale of 0 freezes physics and makes Time.deltaTime 0.
        Time.timeScale = 0f;
    }

    void Update()
    {
        if (Input.GetButtonDown("Start" + name))
        {
            if (paused == true)
            {
                ResumeGame();
            }
            else
            {
                Pause();
            }
        }
        if (paused == true) return;

        if (action == PlayerAction.E_STUN)
        {
            CheckStun();
        }
        setAnimVar();
    }

    /*
     *  Methods for anim setting
     */
    void CheckStun()
    {
        // Drains at unStunFactor per second: from 10 with a factor of 1, the player recovers after
        // 10 seconds.
        PercentStun -= Time.deltaTime * unStunFactor;
        if (PercentStun < 0.0f)
        {
            PercentStun = 0.0f;
            Action = PlayerAction.E_IDLE;
            // Wakes the body that PlayerHit put to sleep when it stunned this player.
            GetComponent<Rigidbody2D>().WakeUp();
        }
    }

    void setAnimVar()
    {
        animator.SetInteger("dir", (int)dir);
        animator.SetInteger("action", (int)action);
    }

    void setPercentStun(float value)
    {
        // Stun cannot change while stunned, so hits on a stunned player add nothing.
        if (action == PlayerAction.E_STUN) return;
        // The sound plays only on crossing up to the cap: at 8 of 10, adding 3 plays it and stores
        // 10.
        if (PercentStun < maxStun && value >= maxStun)
        {
            SoundManager.Instance.PlayMaxStun(transform.name);
        }

        PercentStun = value > maxStun ? maxStun : value;
    }

    public void resetAction()
    {
        Action = PlayerAction.E_IDLE;
    }

    public void EffectStatus(string effectName, bool status)
    {
        // Names other than these two do nothing.
        switch(effectName)
        {
            case "life":
                lifeEffect.enableEmission = status;
                lifeEffect.Play();
                break;

            case "strength":
                strengthEffect.enableEmission = status;
                if (status)
                    strengthEffect.Play();
                else
                    strengthEffect.Stop();
                break;
        }
    }
}
