/*
 * Moves the player-controlled character and publishes its box corners and hit points through
 * GameManager. While the game runs unpaused, it applies jumping, gravity and clamped sideways
 * movement, and pushes the character left after it overlaps the Hak box. It also fires
 * weaponPrefab shots with a cooldown and slowly regains hit points. Position is kept in pos and
 * copied to the transform at the end of each frame, so the corners it publishes match the drawn
 * position.
 */
using UnityEngine;

public class RugieProcess : MonoBehaviour
{
  [SerializeField]
  private GameObject weaponPrefab;
  [SerializeField]
  private Vector3 objectSize;
  [SerializeField]
  private int maxHitPoint;
  [SerializeField]
  private float healTime;
  [SerializeField]
  private float maxJumpSpeed, subJumpSpeed;
  [SerializeField]
  private int maxJumpCnt;
  [SerializeField]
  private float moveSpeed, smashSpeed;
  [SerializeField]
  private float maxInterval, bulletBreak;
  private Vector3 pos;
  private float heal, interval, jumpSpeed;
  private int jumpCnt;
  private bool rugieSmashed;

  // Use this for initialization
  void Start ()
  {
    pos = transform.position;
    heal = 0f;
    interval = 0f;
    jumpSpeed = 0f;
    jumpCnt = 0;
    rugieSmashed = false;

    // Seeds the shared hit points so that other scripts read a full bar from the start.
    GameManager.RugieHitPoint = maxHitPoint;
    GameManager.RugieMaxHitPoint = maxHitPoint;
    GameManager.RugieHitTime = 0f;
  }
	
  // Update is called once per frame
  void Update ()
  {
    if (GameManager.gameOver)
    {
      Destroy(gameObject);
      // Destroy takes effect at the end of the frame, so pos is moved far away to keep the corners
      // published this frame from overlapping anything.
      pos = new Vector3(10000f, 10000f, 0f);
    }

    if (GameManager.gameStart && !GameManager.gameOver && !GameManager.gamePause)
    {
      if (Input.GetKeyDown(GameManager.jumpKey))
      {
        if (jumpCnt < maxJumpCnt)
        {
          // The first two jumps are free; each later jump needs at least 5 hit points and costs 5,
          // or costs 0 with infiniteLife. With maxJumpCnt 4, jumps 3 and 4 cost 5 each.
          if (jumpCnt < 2 || GameManager.RugieHitPoint >= 5)
          {
            jumpSpeed = maxJumpSpeed;
            jumpCnt++;

            if (jumpCnt > 2)
            {
              GameManager.RugieHitPoint -= GameManager.infiniteLife ? 0 : 5;
            }
          }
        }
      }
      // Releasing the key cuts any upward speed to zero, so the length of the hold sets the jump
      // height while a fall keeps its speed.
      if (!Input.GetKey(GameManager.jumpKey) || GameManager.gameClear)
      {
        jumpSpeed = Mathf.Min(0f, jumpSpeed);
      }
      jumpSpeed -= subJumpSpeed * Time.deltaTime;
      pos.y += jumpSpeed * Time.deltaTime;
      if (RightTopPos().y > GameManager.topLimit)
      {
        // Hitting the ceiling stops the rise; landing below restores every jump.
        pos.y = GameManager.topLimit - 0.5f * objectSize.y;
        jumpSpeed = 0f;
      }
      if (LeftBottomPos().y < GameManager.bottomLimit)
      {
        pos.y = GameManager.bottomLimit + 0.5f * objectSize.y;
        jumpCnt = 0;
      }

      if (Input.GetKey(GameManager.moveLKey) && !rugieSmashed && !GameManager.gameClear)
      {
        pos.x -= moveSpeed * Time.deltaTime;
      }
      if (Input.GetKey(GameManager.moveRKey) && !rugieSmashed && !GameManager.gameClear)
      {
        pos.x += moveSpeed * Time.deltaTime;
      }
      pos.x = Mathf.Clamp(pos.x, GameManager.leftLimit + 0.5f * objectSize.x, GameManager.rightLimit - 0.5f * objectSize.x);
      // Tests whether the two boxes overlap, using strict comparisons, so boxes that only touch do
      // not count.
      if (RightTopPos().x > GameManager.HakLeftBottomPos.x
        && RightTopPos().y > GameManager.HakLeftBottomPos.y
        && LeftBottomPos().x < GameManager.HakRightTopPos.x
        && LeftBottomPos().y < GameManager.HakRightTopPos.y)
      {
        rugieSmashed = true;
      }
      // While pushed, the character slides left at smashSpeed with movement keys ignored until its
      // box reaches the left limit, where it is placed flush.
      if (rugieSmashed)
      {
        pos.x -= smashSpeed * Time.deltaTime;
        if (LeftBottomPos().x < GameManager.leftLimit)
        {
          pos.x = GameManager.leftLimit + 0.5f * objectSize.x;
          rugieSmashed = false;
        }
      }
      
      // Water, wind and sun fire once per key press; coal and oil fire repeatedly while the key is
      // held. All of them wait until interval is back to 0.
      switch (GameManager.selectWeapon)
      {
        case Weapon.water:
        case Weapon.wind:
        case Weapon.sun:
          if (Input.GetKeyDown(GameManager.shotKey) && GameManager.RugieHitPoint > 0 && interval == 0f && !GameManager.gameClear)
          {
            interval = maxInterval;
            // The shot spawns at a fixed offset from the centre, with an angle drawn from
            // -bulletBreak to bulletBreak radians.
            Instantiate(weaponPrefab).GetComponent<WeaponProcess>().weapon = new WeaponProperty(pos + new Vector3(0.7f, -0.05f), bulletBreak * Random.Range(-1f, 1f));
          }
          break;
        
        case Weapon.coal:
        case Weapon.oil:
          if (Input.GetKey(GameManager.shotKey) && GameManager.RugieHitPoint > 0 && interval == 0f && !GameManager.gameClear)
          {
            interval = maxInterval;
            Instantiate(weaponPrefab).GetComponent<WeaponProcess>().weapon = new WeaponProperty(pos + new Vector3(0.7f, -0.05f), bulletBreak * Random.Range(-1f, 1f));
          }
          break;
        
        default:
          break;
      }
      // Clamping at 0 lets the interval == 0f test pass once the cooldown ends.
      interval -= Time.deltaTime;
      if (interval < 0f)
      {
        interval = 0f;
      }
      
      // A healTime of 0 turns healing off; otherwise the character gains 1 hit point per healTime
      // seconds while below max, so a healTime of 0.5 gives 2 per second.
      if (healTime != 0f && GameManager.RugieHitPoint < GameManager.RugieMaxHitPoint && !GameManager.gameClear)
      {
        heal += Time.deltaTime;
        if (heal >= healTime)
        {
          GameManager.RugieHitPoint++;
          heal = 0f;
        }
      }
    }
    
    // This runs outside the game-state check, so the hit flash also counts down while paused.
    if (GameManager.RugieHitTime > 0f)
    {
      GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.1f);
      GameManager.RugieHitTime -= Time.deltaTime;
    }
    else
    {
      GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
    }

    transform.position = pos;

    GameManager.RugieRightTopPos = RightTopPos();
    GameManager.RugieLeftBottomPos = LeftBottomPos();
  }

  public Vector3 RightTopPos()
  {
    return new Vector3(pos.x + 0.5f * objectSize.x, pos.y + 0.5f * objectSize.y, 0f);
  }
  public Vector3 LeftBottomPos()
  {
    return new Vector3(pos.x - 0.5f * objectSize.x, pos.y - 0.5f * objectSize.y, 0f);
  }
}
