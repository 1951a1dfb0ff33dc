/*
 * Ends a round when the target player enters this zone while stunned. The first such entry stops
 * the drag sound and plays the ritual animation and sound, and every such entry shows win and lose
 * images. Whether the target's name contains "1" decides which images are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class RitualZone : MonoBehaviour
{
    /// <summary>
    /// Compared with the entering object's name; whether it contains "1" picks the result.
    /// </summary>
    [SerializeField] private string playerTarget = null;
    [SerializeField] private Animator animator = null;

    private bool used = false;

    [SerializeField] Sprite player1W;
    [SerializeField] Sprite player1L;

    [SerializeField] Sprite player2W;
    [SerializeField] Sprite player2L;

    [SerializeField] Image imgG;
    [SerializeField] Image imgD;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (LayerMask.LayerToName(col.gameObject.layer) == "Player")
        {
            if (col.gameObject.name == playerTarget)
            {
                Player playerRitual = col.gameObject.GetComponent<Player>();
                if (playerRitual.action == PlayerAction.E_STUN)
                {
                    if (animator != null && used == false)
                    {
                        SoundManager.Instance.StopDrag();
                        animator.SetTrigger("justDoIt");
                        used = true;
                        SoundManager.Instance.PlayExorcisme(playerTarget);
                    }
                    Debug.LogWarning("Player(" + (playerTarget.Contains("1") ? "1" : "2") + " won !!");
                    // A target whose name contains "1" gives End(1); any other target gives
                    // End(2).
                    End(playerTarget.Contains("1") ? 1.0f : 2.0f);
                }
            }
        }
    }

    private void End(float player)
    {
        // End(2) gives player 1 the win image and player 2 the lose image; End(1) swaps them.
        if (player != 1.0f)
        {
            imgG.sprite = player1W;
            imgD.sprite = player2L;
            imgG.gameObject.SetActive(true);
            imgD.gameObject.SetActive(true);
        }
        else
        {
            imgG.sprite = player1L;
            imgD.sprite = player2W;
            imgG.gameObject.SetActive(true);
            imgD.gameObject.SetActive(true);
        }
    }
}
