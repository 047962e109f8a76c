/*
 * Shows the character's hit points as a three-digit percentage, rounded up.
 */
using UnityEngine;

public class RugieText : MonoBehaviour
{
  private UnityEngine.UI.Text text;

  // Use this for initialization
  void Start()
  {
    text = GetComponent<UnityEngine.UI.Text>();
  }

  // Update is called once per frame
  void Update()
  {
    // Shows 100% before the start, with infinite life, or while max is 0.
    if (GameManager.RugieMaxHitPoint == 0 || GameManager.infiniteLife || !GameManager.gameStart)
    {
      text.text = "100%";
    }
    else if (GameManager.gameOver)
    {
      text.text = "000%";
    }
    else
    {
      // A rate of 0.456 gives 45.6, which rounds up to 46 and displays as "046%".
      text.text = string.Format("{0:D3}", (int)Mathf.Ceil(100f * GameManager.RugieHitPointRate)) + "%";
    }
  }
}
