/*
 * Holds the game's shared state as static fields, so every script reads and writes it without a
 * reference and the values survive scene loads. Key bindings, playfield limits, the chosen weapon,
 * the start, pause, over and clear flags, both fighters' boxes and hit points, menu selection and
 * achievement flags all live here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public static KeyCode jumpKey = KeyCode.W;
    public static KeyCode moveLKey = KeyCode.A;
    public static KeyCode moveRKey = KeyCode.D;
    public static KeyCode shotKey = KeyCode.Space;
    public static KeyCode pauseKey = KeyCode.Escape;
    public static MenuKeys menuKey = MenuKeys.WASD;
    public static KeyCode menuU = KeyCode.W;
    public static KeyCode menuD = KeyCode.S;
    public static KeyCode menuL = KeyCode.A;
    public static KeyCode menuR = KeyCode.D;

    /// <summary>
    /// These are the play area bounds: HakProcess turns around at topLimit, and its warning points
    /// sit 0.5 outside these limits.
    /// </summary>
    public static float bottomLimit = 1f;
    public static float topLimit = 17f;
    public static float leftLimit = 1f;
    public static float rightLimit = 31f;

    public static Weapon selectWeapon = Weapon.coal;

    public static bool gameStart;
    public static bool gamePause;
    public static bool gameOver;
    public static bool gameClear;
    public static float gameSec;

    public static Vector3 RugieRightTopPos;
    public static Vector3 RugieLeftBottomPos;
    public static int RugieHitPoint;
    public static int RugieMaxHitPoint;
    public static float RugieHitPointRate;
    public static float RugieHitTime;
    public static bool infiniteLife = false;
    public static bool impossibleMode = false;

    public static Vector3 HakRightTopPos;
    public static Vector3 HakLeftBottomPos;
    public static int HakHitPoint;
    public static int HakMaxHitPoint;
    public static float HakHitPointRate;
    public static float HakHitTime;

    public static float clearTime;
    public static int hitCnt;
    public static int score;
    public static bool fromMainMenu;

    public static float gameOverTime;
    public static Menu nowMenu;
    /// <summary>
    /// Holds one selected button per Menu value, indexed by (int)Menu; only the third menu starts
    /// with a selection.
    /// </summary>
    public static Button[] selectButton = {Button.none, Button.none, Button.coal, Button.none, Button.none, Button.none, Button.none, Button.none, Button.none, Button.none };
    public static bool cursorDisable = false;

    public static Option selectOption;

    public static Explain selectExplain;

    /// <summary>
    /// Five flags, indexed by the clearedBy constants 0 to 4.
    /// </summary>
    public static bool[] archievements = new bool[5];
    public static int clearedByCoal = 0;
    public static int clearedByOil = 1;
    public static int clearedBySun = 2;
    public static int clearedByWind = 3;
    public static int clearedByWater = 4;

    public static bool acceptKey;
    public static bool inputedKey;

    /// <summary>
    /// Sets a flag once and logs its index only the first time; an index outside 0 to 4 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static void GetArchievement(int archievement) {
        if (!archievements[archievement]) {
            archievements[archievement] = true;
            Debug.Log(archievement);
        }
    }
}
