/*
 * Mirrors each player's stun level on a slider every frame, with each slider's maximum taken once
 * at start from that player's maxStun.
 */
using UnityEngine;
using UnityEngine.UI;


public class HUD : MonoBehaviour
{
    [SerializeField] private Player player1;
    [SerializeField] private Player player2;
    [SerializeField] private Slider stunPlayer1;
    [SerializeField] private Slider stunPlayer2;

    void Start ()
    {
        if (player1 == null)
            Debug.LogError("No player 1 (UI)");
        if (player2 == null)
            Debug.LogError("No player 2 (UI)");

        // Without both players the sliders are never configured, and Update skips them as well.
        if (player1 == null || player2 == null)
            return;

        stunPlayer1.maxValue = player1.maxStun;
        stunPlayer2.maxValue = player2.maxStun;
        UpdateStun();
    }

    // Update is called once per frame
    void Update ()
    {
        if (player1 != null && player2 != null)
            UpdateStun();
    }

    private void UpdateStun()
    {
        stunPlayer1.value = player1.percentStun;
        stunPlayer2.value = player2.percentStun;
    }
}
