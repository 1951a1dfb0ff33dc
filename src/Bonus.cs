using UnityEngine;

/// <summary>
/// Pickup placed by BonusManager; Index must be the spawn-point slot it was given so removal frees
/// the right point and restarts a spawn timer.
/// </summary>
public class Bonus : MonoBehaviour
{
    protected int index;
    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (LayerMask.LayerToName(col.gameObject.layer) == "Player")
        {
            triggerEnter(col);
        }
    }

    protected virtual void triggerEnter(Collider2D col)
    {
        RemoveBonus();
    }

    /// <summary>
    /// Pass false to free the spawn slot but keep the object alive, as DamageBonus does while its
    /// effect runs.
    /// </summary>
    protected void RemoveBonus(bool destroy = true)
    {
        BonusManager.Instance.RemoveBonus(index);
        if (destroy)
            Destroy(gameObject);
    }
}
