/*
 * Shows a warning marker from startDelay until endDelay seconds after it spawns, keeping it off
 * screen before that. The marker is then removed, or sooner once Hak's hit points reach zero.
 */
using UnityEngine;

public class WarningProcess : MonoBehaviour
{
  public WarningProperty warning;

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {
    if (!GameManager.gamePause)
    {
      // The timer advances only while the game is unpaused.
      warning.t += Time.deltaTime;
    }

    if (warning.t < warning.startDelay)
    {
      transform.position = new Vector3(100f, 100f, 0f);
    }
    else if (warning.t < warning.endDelay)
    {
      transform.position = warning.pos;
    }
    else
    {
      Destroy(gameObject);
    }

    if (GameManager.HakHitPoint <= 0)
    {
      Destroy(gameObject);
    }
  }
}
