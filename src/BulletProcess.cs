/*
 * Moves one bullet each frame according to its type, removes it after its lifetime or once Hak is
 * defeated, and tests its box against Rugie's box in GameManager. HakProcess fills the public
 * bullet field right after instantiating, so Update relies on it being set. A hit from a bullet
 * whose ability matches the selected weapon heals Rugie; any other hit flashes Rugie, does damage
 * and may end the game.
 */
using UnityEngine;

public class BulletProcess : MonoBehaviour {

    [SerializeField] private Vector3 objectSize;
    [SerializeField] private int atk;
    public BulletProperty bullet;

    void Start() {
        
    }

    void Update() {
        if (!GameManager.gamePause) {
            switch (bullet.type) {
                case BulletType.fromHak:
                    if (bullet.delay <= 0) {
                        bullet.pos += new Vector3(bullet.speed * Time.deltaTime * Mathf.Cos(bullet.angle), bullet.speed * Time.deltaTime * Mathf.Sin(bullet.angle), 0);
                    }
                    else {
                        // A delayed Hak bullet stays at the centre of Hak's box, so it launches
                        // from wherever Hak is when its delay runs out.
                        bullet.pos = (GameManager.HakLeftBottomPos + GameManager.HakRightTopPos) / 2;
                    }
                    break;
                case BulletType.fromWarning:
                    if (bullet.delay <= 0) {
                        bullet.pos += new Vector3(bullet.speed * Time.deltaTime * Mathf.Cos(bullet.angle), bullet.speed * Time.deltaTime * Mathf.Sin(bullet.angle), 0);
                    }
                    break;
                case BulletType.fall:
                    if (bullet.delay <= 0) {
                        // For fall bullets, angle works as a vertical speed that drops by 15 per
                        // second, while speed only moves the bullet left.
                        bullet.pos += new Vector3(-bullet.speed * Time.deltaTime, bullet.angle * Time.deltaTime, 0);
                        bullet.angle -= 15f * Time.deltaTime;
                    }
                    break;
            }
            bullet.destroyTime -= Time.deltaTime;
            // destroyTime also counts down while the bullet is still delayed.
            if (bullet.destroyTime < 0 || GameManager.HakHitPoint <= 0) {
                Destroy(gameObject);
            }
            // Reads the transform, which still holds the position set at the end of the previous
            // frame, and delayed bullets are parked at (100,100).
            if (RightTopPos().x > GameManager.RugieLeftBottomPos.x && LeftBottomPos().x < GameManager.RugieRightTopPos.x && RightTopPos().y > GameManager.RugieLeftBottomPos.y && LeftBottomPos().y < GameManager.RugieRightTopPos.y) {
                Destroy(gameObject);
                if (GameManager.selectWeapon == bullet.ability) {
                    // This is integer division: with a maximum of 100, each matching bullet
                    // restores 5 points, capped at the maximum.
                    GameManager.RugieHitPoint += GameManager.RugieMaxHitPoint / 20;
                    if (GameManager.RugieHitPoint > GameManager.RugieMaxHitPoint) {
                        GameManager.RugieHitPoint = GameManager.RugieMaxHitPoint;
                    }
                }
                else {
                    GameManager.RugieHitTime = 0.05f;
                    GameManager.RugieHitPoint -= GameManager.infiniteLife ? 0 : atk;
                    // In impossibleMode any non-matching hit ends the game, whatever the hit
                    // points.
                    if (GameManager.RugieHitPoint <= 0 || GameManager.impossibleMode) {
                        GameManager.gameOver = true;
                    }
                    GameManager.hitCnt++;
                }
            }
        }
        // While paused, bullets are still drawn at their stored position, but the delay only
        // shrinks when the game is unpaused.
        if (bullet.delay <= 0) {
            transform.position = bullet.pos;
        }
        else {
            transform.position = new Vector3(100f, 100f, 0f);
            if (!GameManager.gamePause) {
                bullet.delay -= Time.deltaTime;
            }
        }
    }

    public Vector3 RightTopPos() {
        return new Vector3(transform.localPosition.x + objectSize.x / 2, transform.localPosition.y + objectSize.y / 2, 0);
    }

    public Vector3 LeftBottomPos() {
        return new Vector3(transform.localPosition.x - objectSize.x / 2, transform.localPosition.y - objectSize.y / 2, 0);
    }
}

/// <summary>
/// angle is in radians for fromHak and fromWarning bullets, and destroyTime starts at 10 seconds
/// for every bullet.
/// </summary>
public class BulletProperty {
    public Vector3 pos;
    public float angle;
    public float speed;
    public float delay;
    public BulletType type;
    public Weapon ability;
    public float destroyTime;

    public BulletProperty(Vector3 pos, float angle, float speed, float delay, BulletType type, Weapon ability) {
        this.pos = pos;
        this.angle = angle;
        this.speed = speed;
        this.delay = delay;
        this.type = type;
        this.ability = ability;
        destroyTime = 10f;
    }
}
