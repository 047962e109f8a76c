/*
 * Rebuilds a help panel each frame: it lists the current key bindings, marks ○ beside the selected
 * weapon's label and × beside the others, and tints the panel by selectWeapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExplainProcess : MonoBehaviour {

    [SerializeField] private GameObject howToPlay;
    [SerializeField] private GameObject bulletCoal;
    [SerializeField] private GameObject bulletOil;
    [SerializeField] private GameObject bulletWater;
    [SerializeField] private Color[] colores;

    void Start() {
        
    }

    void Update() {
        howToPlay.GetComponent<Text>().text = "ジャンプ：" + GameManager.jumpKey + "\n左移動：" + GameManager.moveLKey + "\n右移動：" + GameManager.moveRKey + "\n攻撃：" + GameManager.shotKey + "\nポーズ：" + GameManager.pauseKey;
        bulletCoal.GetComponent<Text>().text = GameManager.selectWeapon == Weapon.coal ? "○" : "×";
        bulletOil.GetComponent<Text>().text = GameManager.selectWeapon == Weapon.oil ? "○" : "×";
        bulletWater.GetComponent<Text>().text = GameManager.selectWeapon == Weapon.water ? "○" : "×";
        // colores needs an entry for each Weapon index that selectWeapon can hold.
        GetComponent<Image>().color = colores[(int)GameManager.selectWeapon];
    }
}
