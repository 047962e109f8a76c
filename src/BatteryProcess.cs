/*
 * Draws one segment of Rugie's battery meter: segment meterNum fades in as the hit-point rate
 * crosses its fifth of the range, turns red at or below 20%, and vanishes on game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class BatteryProcess : MonoBehaviour {
    
    [SerializeField] private int meterNum;

    private Image img;
    private float alpha;

    void Start() {
        img = GetComponent<Image>();
    }

    void Update() {
        if (GameManager.gameStart) {
            // Segment meterNum fills as the rate goes from meterNum/5 to (meterNum+1)/5; for
            // example, a rate of 0.5 with meterNum 2 gives 0.5, and values are clamped to the
            // range 0 to 1.
            alpha = 5f * GameManager.RugieHitPointRate - meterNum;
            if (alpha < 0f) {
                alpha = 0f;
            }
            if (alpha > 1f) {
                alpha = 1f;
            }
            if (GameManager.RugieHitPointRate <= 0.2f) {
                img.color = new Color(1, 0, 0, alpha);
            }
            else {
                img.color = new Color(0, 1, 0, alpha);
            }
        }
        if (GameManager.gameOver) {
            img.color = new Color(0, 1, 0, 0);
        }
    }
}
