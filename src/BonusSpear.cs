/*
 * Pickup that sets a touching player's spear ammunition to amunitionAmount, replacing any count
 * left, then frees its spawn point and destroys itself.
 */
using UnityEngine;
public class BonusSpear : Bonus
{
    [SerializeField] private int amunitionAmount = 3;

    protected override void triggerEnter(Collider2D col)
    {
        if (LayerMask.LayerToName(col.gameObject.layer) == "Player")
        {
            Player player = col.GetComponent<Player>();
            if(player)
            {
                player.spearAmunition = amunitionAmount;
            }

            RemoveBonus();
        }
    }
}
