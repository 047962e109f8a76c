/*
 * Animates Hak's health bar: it first fills linearly over loadMaxTime seconds, then follows Hak's
 * hit-point rate once the fill passes that rate. It stays frozen while paused or before the game
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GageProcess : MonoBehaviour {

    [SerializeField] private float loadMaxTime;
    private Image img;
    private bool loaded;
    private float loadTime;

    private void Start() {
        img = GetComponent<Image>();
        loaded = false;
        loadTime = 0;
    }

    private void Update() {
        if (GameManager.gameStart && !GameManager.gamePause) {
            if (loaded) {
                // x minus half the width stays at -930 for any rate; for example, a rate of 0.5
                // gives width 930 at x -465.
                img.rectTransform.sizeDelta = new Vector2(1860f * GameManager.HakHitPointRate, 60f);
                img.rectTransform.localPosition = new Vector3(930f * (GameManager.HakHitPointRate - 1f), 0, 0);
            }
            else {
                loadTime += Time.deltaTime;
                img.rectTransform.sizeDelta = new Vector2(1860f * loadTime / loadMaxTime, 60f);
                img.rectTransform.localPosition = new Vector3(930f * (loadTime / loadMaxTime - 1f), 0, 0);
                // With loadMaxTime 2 and a rate of 0.5, the switch happens just after 1 second.
                if (loadTime / loadMaxTime > GameManager.HakHitPointRate) {
                    loaded = true;
                }
            }
        }
    }
}
