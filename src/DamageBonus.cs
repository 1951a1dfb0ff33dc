/*
 * Timed damage pickup. On touch it raises the player's damage by a percentage, hides itself but
 * stays alive to count down, and clears the bonus when the time runs out. It frees its spawn point
 * at once, so another bonus can spawn while the effect lasts.
 */
using System.Collections.Generic;
using UnityEngine;

public class DamageBonus : Bonus
{
    [SerializeField] private float bonusTime = 2.5f;
    [SerializeField] private float damageAugment = 5.0f;
    [SerializeField] public float PastTime;
    private Player playerActive;

    /// <summary>
    /// Clamped to bonusTime, so adding time to a running bonus refills it at most to full: 1.0 left
    /// plus 2.5 gives 2.5, not 3.5.
    /// </summary>
    public float pastTime
    {
        get { return PastTime; }
        set
        {
            if (value < bonusTime)
                PastTime = value;
            else
                PastTime = bonusTime;
        }
    }

    private void Start()
    {
        pastTime = bonusTime;
    }

    protected override void triggerEnter(Collider2D col)
    {
        if (LayerMask.LayerToName(col.gameObject.layer) == "Player" && col.isTrigger == false)
            if (playerActive == null)
            {
                Player player = col.transform.GetComponent<Player>();
                if (player)
                {
                    SoundManager.Instance.PlayItem(player.transform.name, 0);
                    // A nonzero damageBonus means another DamageBonus is already running. Its
                    // timer is extended instead of stacking damage, and the cast expects
                    // activeBonus to hold that instance.
                    if (player.damageBonus != 0f)
                    {
                        var activeDamageBonus = (DamageBonus)player.activeBonus;

                        activeDamageBonus.pastTime += bonusTime;
                    }
                    else
                    {
                        // Computed while damageBonus is 0, so it is a percentage of base damage:
                        // base 1 with damageAugment 5 gives 0.05.
                        player.damageBonus = player.damage * damageAugment / 100.0f;
                        player.activeBonus = this;
                    }

                    playerActive = player;
                    player.EffectStatus("strength", true);
                }
                // Frees the spawn point but keeps the object, whose Update runs the timer; the
                // renderers are hidden instead.
                RemoveBonus(false);
                HideRenders();
            }
    }

    private void HideRenders()
    {
        List<Renderer> renderers = new List<Renderer>();
        transform.GetComponentsInChildren(renderers);
        foreach (var rend in renderers)
        {
            rend.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.paused == true) return;

        if (playerActive != null)
        {
            pastTime -= Time.deltaTime;
            // Every instance tied to this player counts down, and whichever reaches zero first
            // clears the whole damage bonus.
            if (pastTime <= 0.0f)
            {
                playerActive.damageBonus = 0.0f;
                playerActive.EffectStatus("strength", false);
                Destroy(gameObject);
            }
        }
        transform.Rotate(70f * Time.deltaTime, 70f * Time.deltaTime, 0f);
    }
}
