/*
 * Drives one menu button by tracking mouse hover and the Space key, and treats a press followed by
 * a release on the same button as activation. Activation moves GameManager.nowMenu to nextMenu
 * and, inside the pause or game-over menus during play, runs the button's in-game action.
 * GameManager.selectButton keeps one selected button per menu, indexed by the menu value; hovering
 * writes it, and both the highlighting and the key path read it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonProcess : MonoBehaviour {

    [SerializeField] private Sprite ImgNormal;
    [SerializeField] private Sprite ImgHover1;
    [SerializeField] private Sprite ImgHover2;
    [SerializeField] private Sprite ImgActive;
    [SerializeField] private Button button;
    [SerializeField] private Menu inMenu;
    [SerializeField] private Menu nextMenu;

    private float brightTime;
    private bool hovered;
    private bool mouseActived;
    private bool keyActived;

    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            // After a game over or clear, presses are ignored until gameOverTime passes 0.75
            // seconds.
            if (!(GameManager.gameOver || GameManager.gameClear) || GameManager.gameOverTime > 0.75f) {
                mouseActived = hovered ? true : false;
            }
        }
        if (Input.GetMouseButtonUp(0)) {
            // A click counts only if the pointer was over the button both at press and at release.
            if (mouseActived && hovered) {
                GameManager.nowMenu = nextMenu;
                if (GameManager.nowMenu == Menu.pause || GameManager.nowMenu == Menu.over) {
                    if (GameManager.gamePause || GameManager.gameOver || GameManager.gameClear) {
                        MainGameMethod();
                    }
                }
            }
            mouseActived = false;
        }
        if (Input.GetKeyDown(KeyCode.Space)) {
            if (!(GameManager.gameOver || GameManager.gameClear) || GameManager.gameOverTime > 0.75f) {
                keyActived = GameManager.selectButton[(int)GameManager.nowMenu] == button ? true : false;
            }
        }
        if (Input.GetKeyUp(KeyCode.Space)) {
            // This same button must be selected in the current menu at both the Space press and
            // the release.
            if (keyActived && GameManager.selectButton[(int)GameManager.nowMenu] == button) {
                GameManager.nowMenu = nextMenu;
                if (GameManager.nowMenu == Menu.pause || GameManager.nowMenu == Menu.over) {
                    if (GameManager.gamePause || GameManager.gameOver || GameManager.gameClear) {
                        MainGameMethod();
                    }
                }
            }
            keyActived = false;
        }

        if (GameManager.selectButton[(int)GameManager.nowMenu] == button && (mouseActived || keyActived)) {
            GetComponent<SpriteRenderer>().sprite = ImgActive;
        } else if (GameManager.selectButton[(int)GameManager.nowMenu] == button && !mouseActived && !keyActived) {
            brightTime += Time.deltaTime;
            if (brightTime < 0.1f) {
                GetComponent<SpriteRenderer>().sprite = ImgHover1;
            } else if (brightTime < 0.2f) {
                GetComponent<SpriteRenderer>().sprite = ImgHover2;
            } else {
                brightTime = 0;
            }
        }
        else {
            GetComponent<SpriteRenderer>().sprite = ImgNormal;
        }
    }

    /// <summary>
    /// Static GameManager fields keep their values across scene loads, so the title buttons clear
    /// gamePause before leaving.
    /// </summary>
    public void MainGameMethod() {
        switch (button) {
            case Button._continue:
                GameManager.gamePause = false;
                break;
            case Button.retryP:
            case Button.retryO:
                GameManager.fromMainMenu = false;
                SceneManager.LoadScene("MainGame");
                break;
            case Button.titleP:
            case Button.titleO:
                GameManager.gamePause = false;
                SceneManager.LoadScene("Menu");
                break;
            default:
                break;
        }
    }

    public void OnMouseEnter() {
        // Selection only moves to buttons of the menu now shown, and only while the cursor is
        // enabled.
        if (inMenu == GameManager.nowMenu && !GameManager.cursorDisable) {
            GameManager.selectButton[(int)GameManager.nowMenu] = button;
            hovered = true;
        }
    }

    public void OnMouseExit() {
        // Leaving clears the hover but keeps the button selected for the keyboard.
        hovered = false;
    }
}
