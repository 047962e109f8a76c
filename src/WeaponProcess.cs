/*
 * Moves one fired shot in a straight line along weapon.angle and charges its cost to the shared
 * hit points when it spawns. When it overlaps the Hak box it removes itself and subtracts atk from
 * HakHitPoint.
 */
using UnityEngine;

public class WeaponProcess : MonoBehaviour
{
  [SerializeField]
  private Vector3 objectSize;
  [SerializeField]
  private float speed;
  [SerializeField]
  private int atk, cost;

  public WeaponProperty weapon;
  
  // Use this for initialization
  void Start()
  {
    // Start runs after Instantiate has returned and weapon has been assigned; the cost is paid
    // once and hit points are floored at 0.
    GameManager.RugieHitPoint -= GameManager.infiniteLife ? 0 : cost;
    if (GameManager.RugieHitPoint < 0)
    {
      GameManager.RugieHitPoint = 0;
    }
  }

  // Update is called once per frame
  void Update()
  {
    if (!GameManager.gamePause)
    {
      weapon.pos.x += speed * Time.deltaTime * Mathf.Cos(weapon.angle);
      weapon.pos.y += speed * Time.deltaTime * Mathf.Sin(weapon.angle);

      // A shot may fly 2 units past the right limit before it is removed.
      if (RightTopPos().x > GameManager.rightLimit + 2f
        || RightTopPos().y > GameManager.topLimit
        || LeftBottomPos().y < GameManager.bottomLimit)
      {
        Destroy(gameObject);
      }

      if (RightTopPos().x > GameManager.HakLeftBottomPos.x
        && LeftBottomPos().x < GameManager.HakRightTopPos.x
        && RightTopPos().y > GameManager.HakLeftBottomPos.y
        && LeftBottomPos().y < GameManager.HakRightTopPos.y)
      {
        Destroy(gameObject);
        GameManager.HakHitPoint -= atk;

        // The flash restarts only after it has run out, so repeated hits do not lengthen it.
        if (GameManager.HakHitTime <= 0f)
        {
          GameManager.HakHitTime = 0.05f;
        }
      }
    }

    // This runs even while paused, keeping the shot drawn where it stopped.
    transform.position = weapon.pos;
  }

  public Vector3 RightTopPos()
  {
    return new Vector3(weapon.pos.x + 0.5f * objectSize.x, weapon.pos.y + 0.5f * objectSize.y, 0f);
  }
  public Vector3 LeftBottomPos()
  {
    return new Vector3(weapon.pos.x - 0.5f * objectSize.x, weapon.pos.y - 0.5f * objectSize.y, 0f);
  }
}
