/*
 * Runs one battle scene. Start spawns the player prefab for the chosen weapon and the enemy, then
 * resets the shared GameManager state. Update drives a four-second countdown, the pause, clear and
 * game-over screens, menu cursor movement and the live score. All of this state is held in static
 * GameManager fields; other scripts set the clear and game-over flags, and Update only reads them.
 * Every panel is moved through its MoveProcess on each frame, because one Move call advances a
 * slide by a single frame step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainGameProcess : MonoBehaviour
{
    /// <summary>
    /// Player prefabs indexed by the integer value of the chosen Weapon, so their order must follow
    /// that enum.
    /// </summary>
    [SerializeField] private GameObject[] rugieKun;
    [SerializeField] private GameObject hakNetsdenQ;

    void Start()
    {
        Instantiate(rugieKun[(int) GameManager.selectWeapon]);
        Instantiate(hakNetsdenQ);

        GameManager.gameStart = false;
        GameManager.gameOver = false;
        GameManager.gamePause = false;
        GameManager.gameClear = false;
        // The clock starts at -4 s so that the countdown plays before the fight. Update sets
        // gameStart to true once the clock reaches 0.
        GameManager.gameSec = -4.0f;
        GameManager.clearTime = 0f;
        GameManager.hitCnt = 0;

        // During play, the cursor arrays are read through the pause slot. Update switches nowMenu
        // to over when the game ends. The pause cursor starts on continue and the end-screen
        // cursor on retry.
        GameManager.nowMenu = Menu.pause;
        GameManager.selectButton[(int)Menu.pause] = Button._continue;
        GameManager.selectButton[(int)Menu.over] = Button.retryO;
        GameManager.gameOverTime = 0f;

        blackPanel.SetActive(false);
        result.SetActive(false);
    }

    /// <summary>
    /// Four countdown images. Update shows them in the order 2, 1, 0, then 3. Each one slides in to
    /// x 0 and then away to x 1500.
    /// </summary>
    [SerializeField] private GameObject[] countDown;
    [SerializeField] private GameObject pauseMenu;
    [SerializeField] private GameObject overMenu;

    [SerializeField] private GameObject blackPanel;

    [SerializeField] private GameObject luTxt;
    [SerializeField] private GameObject luTxtShadow;

    [SerializeField] private GameObject result;
    [SerializeField] private GameObject resultScore;

    [SerializeField] private GameObject buttonHelp;
    [SerializeField] private GameObject buttonHelpTxt;

    [SerializeField] private GameObject keyHelp;
    [SerializeField] private GameObject keyHelpTxt;

    [SerializeField] private GameObject explain;

    void Update()
    {
        // gameStart is only ever set to true here. It turns on once the clock passes 0 while
        // RugieHitPoint is not negative.
        if (GameManager.gameSec >= 0.0f && GameManager.RugieHitPoint >= 0)
        {
            GameManager.gameStart = true;
        }

        // Coming from the title menu, the explanation panel slides off to x -1920 over 0.5 s.
        // After a retry the flag is false, so the panel is hidden at once.
        if (GameManager.fromMainMenu)
        {
            explain.GetComponent<MoveProcess>().Move(new Vector3(-1920.0f, 0.0f, 0.0f), 0.5f, MoveFunction.inExp);
        }
        else
        {
            explain.SetActive(false);
        }

        if (!GameManager.gamePause) {
            // Adding at most 1/60 s per frame stops a slow frame from skipping countdown steps, so
            // this clock can run slower than real time. It does not advance while paused, which
            // also freezes the countdown.
            GameManager.gameSec += Mathf.Min(Time.deltaTime, 1.0f / 60.0f);

            // The chain tests the highest threshold first. For example, at gameSec -2.2 every test
            // fails down to >= -2.5, so image 2 slides out to x 1500. Between -4 and -3 nothing
            // moves.
            if (GameManager.gameSec >= 0.5f)
            {
                countDown[3].GetComponent<MoveProcess>().Move(new Vector3(0.0f + 1500.0f, 0.0f, 0.0f), 0.5f, MoveFunction.inExp);
            }
            else if (GameManager.gameSec >= 0.0f)
            {
                countDown[3].GetComponent<MoveProcess>().Move(new Vector3(0.0f + 0.0f, 0.0f, 0.0f), 0.5f, MoveFunction.outExp);
            }
            else if (GameManager.gameSec >= -0.5f)
            {
                countDown[0].GetComponent<MoveProcess>().Move(new Vector3(0.0f + 1500.0f, 0.0f, 0.0f), 0.5f, MoveFunction.inExp);
            }
            else if (GameManager.gameSec >= -1.0f)
            {
                countDown[0].GetComponent<MoveProcess>().Move(new Vector3(0.0f + 0.0f, 0.0f, 0.0f), 0.5f, MoveFunction.outExp);
            }
            else if (GameManager.gameSec >= -1.5f)
            {
                countDown[1].GetComponent<MoveProcess>().Move(new Vector3(0.0f + 1500.0f, 0.0f, 0.0f), 0.5f, MoveFunction.inExp);
            }
            else if (GameManager.gameSec >= -2.0f)
            {
                countDown[1].GetComponent<MoveProcess>().Move(new Vector3(0.0f + 0.0f, 0.0f, 0.0f), 0.5f, MoveFunction.outExp);
            }
            else if (GameManager.gameSec >= -2.5f)
            {
                countDown[2].GetComponent<MoveProcess>().Move(new Vector3(0.0f + 1500.0f, 0.0f, 0.0f), 0.5f, MoveFunction.inExp);
            }
            else if (GameManager.gameSec >= -3.0f)
            {
                countDown[2].GetComponent<MoveProcess>().Move(new Vector3(0.0f + 0.0f, 0.0f, 0.0f), 0.5f, MoveFunction.outExp);
            }
        }

        // Pause cannot be toggled once the game is over or cleared.
        if (Input.GetKeyDown(GameManager.pauseKey) && !GameManager.gameOver && !GameManager.gameClear)
        {
            GameManager.gamePause = !GameManager.gamePause;
        }

        // The branch order sets the priority: pause first, then clear, then game over. When both
        // clear and over are set, the clear screen is shown.
        if (GameManager.gamePause)
        {
            keyHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 1.5f, 0.0f), 0.5f, MoveFunction.outExp);
            buttonHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, -1.5f, 0.0f), 0.5f, MoveFunction.outExp);
            pauseMenu.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
            
            blackPanel.SetActive(true);
        }
        else if (GameManager.gameClear)
        {
            // gameOverTime keeps growing for as long as an end screen is up. Start resets it to 0.
            GameManager.gameOverTime += Time.deltaTime;

            // The achievement for the weapon used is requested again on every frame that the clear
            // screen is shown.
            switch (GameManager.selectWeapon)
            {
                case Weapon.coal:
                    GameManager.GetArchievement(GameManager.clearedByCoal);
                    break;

                case Weapon.oil:
                    GameManager.GetArchievement(GameManager.clearedByOil);
                    break;

                case Weapon.sun:
                    GameManager.GetArchievement(GameManager.clearedBySun);
                    break;

                case Weapon.wind:
                    GameManager.GetArchievement(GameManager.clearedByWind);
                    break;

                case Weapon.water:
                    GameManager.GetArchievement(GameManager.clearedByWater);
                    break;
            }

            GameManager.nowMenu = Menu.over;

            // Clear and game over being set together gives the question-mark version of the text.
            if (GameManager.gameOver)
            {
                luTxt.GetComponent<TextMesh>().text = "VICTORY?";
                luTxtShadow.GetComponent<TextMesh>().text = "VICTORY?";
            }
            else
            {
                luTxt.GetComponent<TextMesh>().text = "VICTORY!";
                luTxtShadow.GetComponent<TextMesh>().text = "VICTORY!";
            }

            keyHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 1.5f, 0.0f), 0.5f, MoveFunction.outExp);
            buttonHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, -1.5f, 0.0f), 0.5f, MoveFunction.outExp);
            overMenu.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
            // The pause menu moves to x -32, the same spot the playing state keeps it at.
            pauseMenu.GetComponent<MoveProcess>().Move(new Vector3(-32.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
            
            blackPanel.SetActive(true);
            result.SetActive(true);
            // The result lines are the clear time with three decimals, the hit count, the player's
            // rate as a percent rounded up and padded to three digits, and the score. For example,
            // a rate of 0.5 shows as 050%.
            resultScore.GetComponent<TextMesh>().text = string.Format("{0:F3}s\n{1}\n{2:D3}%\n{3}", GameManager.clearTime, GameManager.hitCnt, (int) Mathf.Ceil(100.0f * GameManager.RugieHitPointRate), GameManager.score);
        }
        else if (GameManager.gameOver)
        {
            GameManager.gameOverTime += Time.deltaTime;

            GameManager.nowMenu = Menu.over;

            keyHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 1.5f, 0.0f), 0.5f, MoveFunction.outExp);
            buttonHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, -1.5f, 0.0f), 0.5f, MoveFunction.outExp);
            overMenu.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
            pauseMenu.GetComponent<MoveProcess>().Move(new Vector3(-32.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
            
            blackPanel.SetActive(true);
        }
        else
        {
            // While playing, both help bars return to y 0 and the pause menu stays at x -32.
            keyHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 0.0f, 0.0f), 0.5f, MoveFunction.outExp);
            buttonHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 0.0f, 0.0f), 0.5f, MoveFunction.outExp);
            pauseMenu.GetComponent<MoveProcess>().Move(new Vector3(-32.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
            
            blackPanel.SetActive(false);
        }

        // The up and down keys only move a cursor while a menu is on screen. nowMenu selects the
        // pause or the over slot.
        if (Input.GetKeyDown(GameManager.menuU))
        {
            if (GameManager.gamePause || GameManager.gameOver || GameManager.gameClear)
            {
                GameManager.selectButton[(int) GameManager.nowMenu] = OverButton(GameManager.selectButton[(int) GameManager.nowMenu]);
            }
        }

        if (Input.GetKeyDown(GameManager.menuD))
        {
            if (GameManager.gamePause || GameManager.gameOver || GameManager.gameClear)
            {
                GameManager.selectButton[(int) GameManager.nowMenu] = UnderButton(GameManager.selectButton[(int) GameManager.nowMenu]);
            }
        }

        // The rates are recomputed on every frame, even while paused or on an end screen, so the
        // score and the result text always use the current hit points.
        GameManager.RugieHitPointRate = (float) GameManager.RugieHitPoint / GameManager.RugieMaxHitPoint;
        GameManager.HakHitPointRate = (float) GameManager.HakHitPoint / GameManager.HakMaxHitPoint;
        // Score = 1,000,000 − 2000 per second of clear time − 10,000 per hit + 100,000 × the
        // player's battery rate, never below 0. For example, 60 s, 3 hits and a rate of 0.2 give
        // 1,000,000 − 120,000 − 30,000 + 20,000 = 870,000.
        GameManager.score = Mathf.Max(1000000 - (int)(GameManager.clearTime * 2000.0f) - GameManager.hitCnt * 10000 + (int)(GameManager.RugieHitPointRate * 100000), 0);
        
        SetButtonHelpTxt();
        SetKeyHelpTxt();
    }

    /// <summary>
    /// Shows the help line for the selected button. A button with no case keeps the previous text.
    /// </summary>
    public void SetButtonHelpTxt()
    {
        TextMesh txt = buttonHelpTxt.GetComponent<TextMesh>();

        switch (GameManager.selectButton[(int) GameManager.nowMenu])
        {
            case Button._continue:
                txt.text = "ゲームを再開します。";
                break;

            case Button.retryP:
            case Button.retryO:
                txt.text = "ゲームの最初からやり直します。";
                break;
            
            case Button.titleP:
            case Button.titleO:
                txt.text = "タイトル画面に戻ります。";
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Builds the key help from the current menu key group. An unknown group shows ?/?.
    /// </summary>
    public void SetKeyHelpTxt()
    {
        TextMesh txt = keyHelpTxt.GetComponent<TextMesh>();
        string st;

        switch (GameManager.menuKey)
        {
            case MenuKeys.Arrow:
                st = "↑/↓";
                break;
            
            case MenuKeys.WASD:
                st = "W/S";
                break;

            case MenuKeys.IJKL:
                st = "I/K";
                break;

            default:
                st = "?/?";
                break;
        }

        txt.text = st + ": 選択" + "　　Space: 決定";
    }

    /// <summary>
    /// Moves the cursor up. The pause menu's order is continue, retry, title, and it wraps from
    /// continue to title. The end menu toggles between retry and title. Any other button gives
    /// none.
    /// </summary>
    public Button OverButton(Button btn)
    {
        switch (btn)
        {
            case Button._continue:
                return Button.titleP;

            case Button.retryP:
                return Button._continue;

            case Button.titleP:
                return Button.retryP;

            case Button.retryO:
                return Button.titleO;

            case Button.titleO:
                return Button.retryO;

            default:
                return Button.none;
        }
    }

    /// <summary>
    /// Moves the cursor down through the same orders, wrapping from title back to continue.
    /// </summary>
    public Button UnderButton(Button btn)
    {
        switch (btn)
        {
            case Button._continue:
                return Button.retryP;

            case Button.retryP:
                return Button.titleP;

            case Button.titleP:
                return Button._continue;

            case Button.retryO:
                return Button.titleO;

            case Button.titleO:
                return Button.retryO;

            default:
                return Button.none;
        }
    }
}
