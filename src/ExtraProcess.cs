/*
 * Lets the player page through five explanation entries with menuL and menuR while the extra menu
 * is open, and redraws the box colour, title and body text for GameManager.selectExplain each
 * frame. Paging wraps both ways: coal, oil, sun, wind, water, then back to coal.
 */
using UnityEngine;

public class ExtraProcess : MonoBehaviour {

    [SerializeField] private GameObject box;
    [SerializeField] private GameObject title;
    [SerializeField] private GameObject explainTxt;
    [SerializeField] private Color[] colores;
    [SerializeField] private string[] titles;

    void Start() {
        
    }

    void Update() {
        if (Input.GetKeyDown(GameManager.menuL) && GameManager.nowMenu == Menu.extra) {
            // If both keys go down in the same frame, Back and then Next run in turn, so coal goes
            // to water and back to coal.
            GameManager.selectExplain = BackExplain();
        }   
        if (Input.GetKeyDown(GameManager.menuR) && GameManager.nowMenu == Menu.extra) {
            GameManager.selectExplain = NextExplain();
        }
        // colores and titles must have an entry for each Explain index, or these lookups throw.
        box.GetComponent<SpriteRenderer>().color = colores[(int)GameManager.selectExplain];
        title.GetComponent<TextMesh>().text = titles[(int)GameManager.selectExplain];
        explainTxt.GetComponent<TextMesh>().text = SetText();
    }

    /// <summary>
    /// Returns fixed text for each entry; any value other than coal, oil, sun or wind gets the
    /// default text.
    /// </summary>
    private string SetText() {
        switch (GameManager.selectExplain) {
            case Explain.coal:
                return "火力発電の一つで、燃料に石炭を用いる。\nあと100年くらいでなくなるといわれている。\n昔は日本でとれる石炭を使っていたが、今では\nより安い外国産のものが使われていることが多い。\nなお、このゲームにおいては、石油よりも火力が高い。";
            case Explain.oil:
                return "火力発電の一つで、燃料に石油を用いる。\nあと50年くらいでなくなるといわれている。\n輸入している石油の約87％が、中東の国々でとれている。\n石油の値段は、天然ガスや石炭よりも高い。\nなお、このゲームにおいては、石炭よりも火力が低い。";
            case Explain.sun:
                return "再生可能エネルギーである太陽エネルギーを利用している。\n太陽の光エネルギーを、シリコン半導体によって\n電気エネルギーに変換して利用している。\nなお、このゲームにおいては、\n太陽光によってバッテリーが自動回復する。";
            case Explain.wind:
                return "風の力を利用して発電している。再生可能エネルギーの一つ。\n磁石を回転させることで、電磁誘導という\n現象を起こして電気を生み出している。\nなお、このゲームにおいては、\n太陽光よりも自動回復スピードが遅い。";
            default:
                return "高いところにある水の、位置エネルギーを利用している。\n風力発電や火力発電と同様、\n電磁誘導を利用して、電気エネルギーに変換している。\nなお、このゲームにおいては、ただの水鉄砲である。";
        }
    }

    private Explain NextExplain() {
        switch (GameManager.selectExplain) {
            case Explain.coal:
                return Explain.oil;
            case Explain.oil:
                return Explain.sun;
            case Explain.sun:
                return Explain.wind;
            case Explain.wind:
                return Explain.water;
            // The default branch also takes water, wrapping forward to coal.
            default:
                return Explain.coal;
        }
    }

    private Explain BackExplain() {
        switch (GameManager.selectExplain) {
            case Explain.coal:
                return Explain.water;
            case Explain.oil:
                return Explain.coal;
            case Explain.sun:
                return Explain.oil;
            case Explain.wind:
                return Explain.sun;
            // The default branch also takes water, stepping back to wind.
            default:
                return Explain.wind;
        }
    }
}
