/*
 * Drives the title scene's menu screens. nowMenu, a static GameManager field, picks the screen.
 * Each frame, Update slides the help bars, the character art, the title and the menu panel toward
 * that screen's positions, then reads the up, down and Escape keys to move a cursor or go back.
 * Cursor positions are stored per screen in GameManager.selectButton; the settings screen uses
 * selectOption instead. After the input is read, the help texts, the menu key bindings and the
 * chosen weapon with its sprite are refreshed from that shared state. Setting nowMenu to
 * toMainGame loads the MainGame scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuProcess : MonoBehaviour
{
    [SerializeField] private GameObject buttonHelp;
    [SerializeField] private GameObject buttonHelpTxt;

    [SerializeField] private GameObject keyHelp;
    [SerializeField] private GameObject keyHelpTxt;

    [SerializeField] private GameObject rugieObj;
    [SerializeField] private GameObject title;
    [SerializeField] private GameObject menues;
    [SerializeField] private GameObject explain;

    /// <summary>
    /// Indexed by the Weapon value for the chosen weapon, and by the fixed indices 0 to 5 on the
    /// extra screen, so it needs at least six sprites.
    /// </summary>
    [SerializeField] private Sprite[] rugieSprite;

    void Start()
    {
        UIReset();
    }

    void Update()
    {
        // Move advances a slide by only one frame step, so the target for the current screen must
        // be set on every Update. The menu panel steps diagonally: character sits at (9, 18),
        // ready and explain at (18, 36), extra at (-9, -18), and settings sits 32 to the right.
        switch (GameManager.nowMenu)
        {
            case Menu.title:
                // On the title screen, the help bars sit at y 0 and the menu panel is parked at x
                // -32. Every other screen slides the bars to y 1.5 and -1.5.
                keyHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 0.0f, 0.0f), 0.5f, MoveFunction.outExp);
                buttonHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 0.0f, 0.0f), 0.5f, MoveFunction.outExp);
                rugieObj.GetComponent<MoveProcess>().Move(new Vector3(-6.0f, 5.0f, 0.0f), 1.0f, MoveFunction.outExp);
                title.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
                menues.GetComponent<MoveProcess>().Move(new Vector3(-32.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
                break;

            case Menu.home:
                keyHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                buttonHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, -1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                rugieObj.GetComponent<MoveProcess>().Move(new Vector3(26.0f, 5.0f, 0.0f), 1.0f, MoveFunction.outExp);
                title.GetComponent<MoveProcess>().Move(new Vector3(-32.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
                menues.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
                break;

            case Menu.character:
                keyHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                buttonHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, -1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                rugieObj.GetComponent<MoveProcess>().Move(new Vector3(26.0f, 5.0f, 0.0f), 1.0f, MoveFunction.outExp);
                title.GetComponent<MoveProcess>().Move(new Vector3(-32.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
                menues.GetComponent<MoveProcess>().Move(new Vector3(9.0f, 18.0f, 0.0f), 1.0f, MoveFunction.outExp);
                break;

            case Menu.ready:
                keyHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                buttonHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, -1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                rugieObj.GetComponent<MoveProcess>().Move(new Vector3(26.0f, 5.0f, 0.0f), 1.0f, MoveFunction.outExp);
                title.GetComponent<MoveProcess>().Move(new Vector3(-32.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
                menues.GetComponent<MoveProcess>().Move(new Vector3(18.0f, 36.0f, 0.0f), 1.0f, MoveFunction.outExp);
                break;

            case Menu.explain:
                keyHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                buttonHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, -1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                rugieObj.GetComponent<MoveProcess>().Move(new Vector3(26.0f, 5.0f, 0.0f), 1.0f, MoveFunction.outExp);
                title.GetComponent<MoveProcess>().Move(new Vector3(-32.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
                menues.GetComponent<MoveProcess>().Move(new Vector3(18.0f, 36.0f, 0.0f), 1.0f, MoveFunction.outExp);
                // Only this screen moves the explain panel, and no case moves it back. BackMenu
                // also keeps Escape on this screen.
                explain.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
                break;

            case Menu.settings:
                keyHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                buttonHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, -1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                // The character art moves 32 further right, in step with the menu panel.
                rugieObj.GetComponent<MoveProcess>().Move(new Vector3(26.0f + 32.0f, 5.0f, 0.0f), 1.0f, MoveFunction.outExp);
                title.GetComponent<MoveProcess>().Move(new Vector3(-32.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
                menues.GetComponent<MoveProcess>().Move(new Vector3(0.0f + 32.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
                break;

            case Menu.extra:
                keyHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, 1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                buttonHelp.GetComponent<MoveProcess>().Move(new Vector3(0.0f, -1.5f, 0.0f), 0.5f, MoveFunction.outExp);
                rugieObj.GetComponent<MoveProcess>().Move(new Vector3(27.0f, 6.0f, 0.0f), 1.0f, MoveFunction.outExp);
                title.GetComponent<MoveProcess>().Move(new Vector3(-32.0f, 0.0f, 0.0f), 1.0f, MoveFunction.outExp);
                menues.GetComponent<MoveProcess>().Move(new Vector3(-9.0f, -18.0f, 0.0f), 1.0f, MoveFunction.outExp);
                break;

            case Menu.toMainGame:
                // The scene name must match a scene added to the build settings, or LoadScene
                // fails.
                SceneManager.LoadScene("MainGame");
                break;
        }

        if (Input.GetKeyDown(GameManager.menuU))
        {
            // While acceptKey is set, these keys fall through to the else branch instead. There
            // the settings slot holds none and stays none, so nothing moves.
            if (GameManager.nowMenu == Menu.settings && !GameManager.acceptKey)
            {
                // Adding 9 modulo 10 steps back one of ten options and wraps, so option 0 goes to
                // 9. The modulus must match the number of Option values, which SetButtonHelpTxt
                // lists as ten.
                GameManager.selectOption = (Option)(((int) GameManager.selectOption + 9) % 10);
            }
            else
            {
                GameManager.selectButton[(int) GameManager.nowMenu] = OverButton(GameManager.selectButton[(int) GameManager.nowMenu]);
            }
        }

        if (Input.GetKeyDown(GameManager.menuD))
        {
            if (GameManager.nowMenu == Menu.settings && !GameManager.acceptKey)
            {
                // Stepping forward wraps option 9 back to 0.
                GameManager.selectOption = (Option)(((int) GameManager.selectOption + 1) % 10);
            }
            else
            {
                GameManager.selectButton[(int) GameManager.nowMenu] = UnderButton(GameManager.selectButton[(int) GameManager.nowMenu]);
            }
        }

        // Escape is ignored while acceptKey is set.
        if (Input.GetKeyDown(KeyCode.Escape) && !GameManager.acceptKey)
        {
            GameManager.nowMenu = BackMenu(GameManager.nowMenu);
        }

        // inputedKey ends a key capture. It is cleared after the up, down and Escape checks, so
        // those checks still see acceptKey as set in that frame.
        if (GameManager.inputedKey)
        {
            GameManager.acceptKey = false;
            GameManager.inputedKey = false;
        }

        // These run after the input is read, so a new menuKey group changes which keys are read
        // only from the next frame on.
        SetButtonHelpTxt();
        SetKeyHelpTxt();
        SetMenuKey();
        SetWeapon();
    }

    /// <summary>
    /// Puts the title scene's menu cursors on their default buttons. Settings, extra and toMainGame
    /// get none, so they start without a button help text. The character cursor is left out so the
    /// chosen weapon stays; GameManager starts it on coal.
    /// </summary>
    public void UIReset()
    {
        GameManager.nowMenu = Menu.title;
        
        GameManager.selectButton[(int) Menu.title] = Button.start;
        GameManager.selectButton[(int) Menu.home] = Button.battle;
        GameManager.selectButton[(int) Menu.ready] = Button.fight;
        GameManager.selectButton[(int) Menu.explain] = Button.toMainGame;
        GameManager.selectButton[(int) Menu.settings] = Button.none;
        GameManager.selectButton[(int) Menu.extra] = Button.none;
        GameManager.selectButton[(int) Menu.toMainGame] = Button.none;

        // The settings cursor goes back to its first option, the extra screen to its coal page,
        // and any key capture in progress is cancelled.
        GameManager.selectOption = Option.keyToJump;
        GameManager.selectExplain = Explain.coal;
        GameManager.acceptKey = false;
        GameManager.inputedKey = false;
        // This flag tells the game scene to slide its explanation panel away. A retry clears it, so
        // the panel is then hidden at once.
        GameManager.fromMainMenu = true;
    }

    /// <summary>
    /// Gives the screen Escape returns to. Title, home, pause and over go to the title; character,
    /// settings and extra go to home; ready goes to character. Explain returns itself, so Escape
    /// does nothing there, and any other value goes to the title.
    /// </summary>
    public Menu BackMenu(Menu menu)
    {
        switch (menu)
        {
            case Menu.title:
            case Menu.home:
            case Menu.pause:
            case Menu.over:
                return Menu.title;

            case Menu.character:
            case Menu.settings:
            case Menu.extra:
                return Menu.home;

            case Menu.ready:
                return Menu.character;

            case Menu.explain:
                return Menu.explain;
        }

        return Menu.title;
    }

    /// <summary>
    /// On the settings screen the help follows selectOption. Elsewhere it follows the screen's
    /// button, and a button with no case, such as start or toMainGame, leaves the previous text in
    /// place.
    /// </summary>
    public void SetButtonHelpTxt()
    {
        TextMesh txt = buttonHelpTxt.GetComponent<TextMesh>();

        if (GameManager.nowMenu == Menu.settings)
        {
            switch (GameManager.selectOption)
            {
                case Option.keyToJump:
                    txt.text = "ジャンプをするキーを変更することができます。";
                    break;

                case Option.keyToMoveLeft:
                    txt.text = "左へ移動するキーを変更することができます。";
                    break;

                case Option.keyToMoveRight:
                    txt.text = "右へ移動するキーを変更することができます。";
                    break;

                case Option.keyToShot:
                    txt.text = "弾を打つキーを変更することができます。";
                    break;

                case Option.keyToPause:
                    txt.text = "ゲームをポーズするキーを変更することができます。";
                    break;

                case Option.keyToSelectMenu:
                    txt.text = "メニュー画面内を移動するキーのグループを変更することができます。";
                    break;

                case Option.infiniteLife:
                    txt.text = "Trueにすると、敵の攻撃に触れても体力が減らなくなります。";
                    break;

                case Option.impossibleMode:
                    txt.text = "Trueにすると、敵の攻撃に触れたら即ゲームオーバーになります。";
                    break;

                case Option.cursorDisable:
                    txt.text = "Trueにすると、カーソルがボタンに反応しなくなります。";
                    break;

                case Option.reset:
                    txt.text = "各設定をリセットします。";
                    break;

                default:
                    break;
            }
        }
        else
        {
            switch (GameManager.selectButton[(int) GameManager.nowMenu])
            {
                case Button.battle:
                    txt.text = "町を救いに行きましょう！";
                    break;

                case Button.settings:
                    txt.text = "各種設定を行います。";
                    break;

                case Button.extra:
                    txt.text = "各発電方法についての説明を読むことができます。";
                    break;

                case Button.coal:
                    txt.text = "石炭を燃料に炎で攻撃します。石炭に触れると体力が回復します。";
                    break;

                case Button.oil:
                    txt.text = "石油を燃料に炎で攻撃します。石油に触れると体力が回復します。";
                    break;

                case Button.sun:
                    txt.text = "太陽光を電気に変えて攻撃します。体力が自動回復します。";
                    break;

                case Button.wind:
                    txt.text = "風力を電気に変えて攻撃します。体力が自動回復します。";
                    break;

                case Button.water:
                    txt.text = "水にエネルギーを蓄えて攻撃します。水に触れると体力が回復します。";
                    break;

                case Button.fight:
                    txt.text = "町を襲っている『ハク・ネツデンＱ』を倒しに行きましょう！";
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The group label is picked first. Capture mode then replaces the whole line with a prompt,
    /// and the extra screen swaps in the left/right keys and drops the Space hint.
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

        if (GameManager.acceptKey)
        {
            txt.text = "割り当てるキーを入力してください。";

        }
        else if (GameManager.nowMenu == Menu.extra)
        {
            switch (GameManager.menuKey)
            {
                case MenuKeys.Arrow:
                    st = "←/→";
                    break;
                
                case MenuKeys.WASD:
                    st = "A/D";
                    break;

                case MenuKeys.IJKL:
                    st = "J/L";
                    break;

                default:
                    st = "?/?";
                    break;
            }

            txt.text = st + ": 選択" + "　　Esc: 戻る";
        }
        else
        {
            txt.text = st + ": 選択" + "　　Esc: 戻る" + "　　Space: 決定";
        }
    }

    /// <summary>
    /// Maps the chosen key group to the four menu keys. An unknown group leaves the keys as they
    /// were.
    /// </summary>
    public void SetMenuKey()
    {
        switch (GameManager.menuKey)
        {
            case MenuKeys.Arrow:
                GameManager.menuU = KeyCode.UpArrow;
                GameManager.menuD = KeyCode.DownArrow;
                GameManager.menuL = KeyCode.LeftArrow;
                GameManager.menuR = KeyCode.RightArrow;
                break;
            
            case MenuKeys.WASD:
                GameManager.menuU = KeyCode.W;
                GameManager.menuD = KeyCode.S;
                GameManager.menuL = KeyCode.A;
                GameManager.menuR = KeyCode.D;
                break;

            case MenuKeys.IJKL:
                GameManager.menuU = KeyCode.I;
                GameManager.menuD = KeyCode.K;
                GameManager.menuL = KeyCode.J;
                GameManager.menuR = KeyCode.L;
                break;
        }
    }

    public void SetWeapon()
    {
        // The weapon is read from the character screen's cursor on every frame, so moving that
        // cursor is what selects the weapon. Any value without a case, including none, gives
        // water.
        switch (GameManager.selectButton[(int) Menu.character])
        {
            case Button.coal:
                GameManager.selectWeapon = Weapon.coal;
                break;

            case Button.oil:
                GameManager.selectWeapon = Weapon.oil;
                break;

            case Button.sun:
                GameManager.selectWeapon = Weapon.sun;
                break;

            case Button.wind:
                GameManager.selectWeapon = Weapon.wind;
                break;

            default:
                GameManager.selectWeapon = Weapon.water;
                break;
        }

        // The weapon sprite is set first and then replaced on the extra screen. There the index
        // falls from 5 for coal to 1 for water, and any other page uses 0.
        rugieObj.GetComponent<SpriteRenderer>().sprite = rugieSprite[(int) GameManager.selectWeapon];

        if (GameManager.nowMenu == Menu.extra)
        {
            switch (GameManager.selectExplain)
            {
                case Explain.coal:
                    rugieObj.GetComponent<SpriteRenderer>().sprite = rugieSprite[5];
                    break;

                case Explain.oil:
                    rugieObj.GetComponent<SpriteRenderer>().sprite = rugieSprite[4];
                    break;

                case Explain.sun:
                    rugieObj.GetComponent<SpriteRenderer>().sprite = rugieSprite[3];
                    break;

                case Explain.wind:
                    rugieObj.GetComponent<SpriteRenderer>().sprite = rugieSprite[2];
                    break;

                case Explain.water:
                    rugieObj.GetComponent<SpriteRenderer>().sprite = rugieSprite[1];
                    break;

                default:
                    rugieObj.GetComponent<SpriteRenderer>().sprite = rugieSprite[0];
                    break;
            }
        }
    }

    /// <summary>
    /// Moves the cursor up. Start, fight and toMainGame are alone on their screens and map to
    /// themselves. The home order battle, settings, extra and the weapon order coal, oil, sun,
    /// wind, water both wrap at the top. Anything else gives none.
    /// </summary>
    public Button OverButton(Button btn)
    {
        switch (btn)
        {
            case Button.start:
                return Button.start;

            case Button.battle:
                return Button.extra;

            case Button.settings:
                return Button.battle;

            case Button.extra:
                return Button.settings;

            case Button.coal:
                return Button.water;

            case Button.oil:
                return Button.coal;

            case Button.sun:
                return Button.oil;

            case Button.wind:
                return Button.sun;

            case Button.water:
                return Button.wind;

            case Button.fight:
                return Button.fight;

            case Button.toMainGame:
                return Button.toMainGame;

            default:
                return Button.none;
        }
    }

    /// <summary>
    /// Moves the cursor down through the same orders, wrapping from extra to battle and from water
    /// to coal.
    /// </summary>
    public Button UnderButton(Button btn)
    {
        switch (btn)
        {
            case Button.start:
                return Button.start;

            case Button.battle:
                return Button.settings;

            case Button.settings:
                return Button.extra;

            case Button.extra:
                return Button.battle;

            case Button.coal:
                return Button.oil;

            case Button.oil:
                return Button.sun;

            case Button.sun:
                return Button.wind;

            case Button.wind:
                return Button.water;

            case Button.water:
                return Button.coal;

            case Button.fight:
                return Button.fight;

            case Button.toMainGame:
                return Button.toMainGame;

            default:
                return Button.none;
        }
    }
}
