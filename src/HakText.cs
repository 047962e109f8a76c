/*
 * Shows Hak's remaining hit points as a percentage, rounded up and padded to three digits; for
 * example, a rate of 0.054 shows "006%".
 */
using UnityEngine;
using UnityEngine.UI;

public class HakText : MonoBehaviour {

    private Text text;
    private int maxHitPoint;

    private void Start() {
        text = GetComponent<Text>();
    }

    private void Update() {
        // Shows 100% before the start, or while the maximum is still zero.
        if (GameManager.HakMaxHitPoint == 0 || !GameManager.gameStart) {
            text.text = "100%";
        }
        else {
            text.text = string.Format("{0:D3}", (int)Mathf.Ceil(100f * GameManager.HakHitPointRate)) + "%";
        }
    }
}
