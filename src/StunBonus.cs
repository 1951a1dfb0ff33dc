/*
 * Pickup that resets a touching player's stun to zero, shows the life effect, then frees its spawn
 * point and destroys itself; it spins every frame.
 */
using UnityEngine;
public class StunBonus : Bonus
{

    protected override void triggerEnter(Collider2D col)
    {
        if (LayerMask.LayerToName(col.gameObject.layer) == "Player")
        {
            // Searches parent objects, so a collider on a child of the player still counts.
            Player player = col.transform.GetComponentInParent<Player>();
            if (player)
            {
                SoundManager.Instance.PlayItem(player.transform.name, 1);
                player.percentStun = 0.0f;
                player.EffectStatus("life", true);
            }

            RemoveBonus();
        }
    }

    void Update()
    {
        transform.Rotate(-70f * Time.deltaTime, 70f * Time.deltaTime, 0f);
    }
}
