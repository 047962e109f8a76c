/*
 * Controls Hak: it keeps its own position, bobs up and down once its hit points fall to half, and
 * every few seconds fires one of five randomly chosen bullet patterns. Each frame it writes its
 * box corners into GameManager, where delayed bullets read the centre to launch from. Every attack
 * sets the cooldown in interval, so only one pattern starts at a time. When hit points reach zero
 * it sets gameClear, records the clear time and removes itself.
 */
using UnityEngine;

public class HakProcess : MonoBehaviour {

    [SerializeField] private GameObject[] bulletPrefab;
    [SerializeField] private GameObject warningPrefab;
    [SerializeField] private Vector3 objectSize;
    [SerializeField] private int maxHitPoint;
    private Vector3 pos;
    private float interval;
    private float moveSpeed;
    private bool moveDown;

    private void Start() {
        pos = transform.localPosition;
        // The first attack comes 0.5 s after the countdown starts.
        interval = 0.5f;
        moveSpeed = 3;
        moveDown = false;
        GameManager.HakHitPoint = maxHitPoint;
        GameManager.HakMaxHitPoint = maxHitPoint;
        GameManager.HakHitTime = 0;
    }

    private void Update() {
        // Destroy is deferred to the end of the frame, so the rest of Update still runs this
        // frame.
        if (GameManager.HakHitPoint <= 0) {
            GameManager.HakHitPoint = 0;
            pos = new Vector3(100, 100, 0);
            GameManager.gameClear = true;
            GameManager.clearTime = GameManager.gameSec;
            Destroy(gameObject);
        }
        if (!GameManager.gamePause) {
            // This is integer division: with maxHitPoint 101, the movement starts at 50.
            if(GameManager.HakHitPoint <= maxHitPoint / 2) {
                if (moveDown) {
                    pos.y -= moveSpeed * Time.deltaTime;
                    // The bobbing runs between y 4.625 and the height where the top edge meets
                    // topLimit, at 3 units per second.
                    if (pos.y <= 4.625f) {
                        moveDown = false;
                        pos.y = 4.625f;
                    }
                }
                else {
                    pos.y += moveSpeed * Time.deltaTime;
                    if (RightTopPos().y >= GameManager.topLimit) {
                        moveDown = true;
                        pos.y = GameManager.topLimit - objectSize.y / 2;
                    }
                }
            }
            // The cooldown is frozen before the start and after game over, so no new pattern
            // begins then.
            if (GameManager.gameStart && !GameManager.gameOver) {
                interval -= Time.deltaTime;
            }
            if (interval <= 0) {
                // The integer overload of Range excludes its upper bound, so this gives 0 to 4
                // with equal odds and the default branch never runs.
                switch (Random.Range(0, 5)) {
                    case 0:
                        ThreeCircleAttack();
                        break;
                    case 1:
                        SpiralAttack();
                        break;
                    case 2:
                        FourPointAttack();
                        break;
                    case 3:
                        TwoSideAttack();
                        break;
                    case 4:
                        RainAttack();
                        break;
                    default:
                        break;
                }
            }
        }
        if (GameManager.HakHitTime > 0) {
            // While HakHitTime is positive, Hak is drawn at 10% opacity.
            GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.1f);
            GameManager.HakHitTime -= Time.deltaTime;
        }
        else {
            GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        transform.position = pos;
        // These are published after moving, so bullets read this frame's box.
        GameManager.HakRightTopPos = RightTopPos();
        GameManager.HakLeftBottomPos = LeftBottomPos();
    }

    public Vector3 RightTopPos() {
        return new Vector3(pos.x + objectSize.x / 2, pos.y + objectSize.y / 2, 0);
    }

    public Vector3 LeftBottomPos() {
        return new Vector3(pos.x - objectSize.x / 2, pos.y - objectSize.y / 2, 0);
    }

    public void ThreeCircleAttack() {
        interval = 3.5f;
        // Fires three rings of 32 bullets, π/16 apart to cover the full circle, each turned by its
        // own random offset of up to 1 radian and released at 0, 0.6 and 1.2 s, for 96 bullets in
        // all.
        for (int i = 0; i < 3; i++) {
            float offset = Random.value;
            for (int j = 0; j < 32; j++) {
                // Range(4,8) gives 4 to 7, and %6 maps it to oil, coal, none or water, a quarter
                // each.
                Weapon type = (Weapon)(Random.Range(4, 8) % 6);
                // Only prefab indices 0, 1, 4 and 5 are ever used, so bulletPrefab needs at least
                // six entries.
                GameObject newBullet = Instantiate(bulletPrefab[(int)type]);
                newBullet.GetComponent<BulletProcess>().bullet = new BulletProperty(pos, j * Mathf.PI / 16 + offset, 15f, i * 0.6f, BulletType.fromHak, type);
            }
        }
    }

    public void SpiralAttack() {
        interval = 3.5f;
        float offset = Random.value;
        // The angle grows by 0.2 rad per bullet and releases are 0.015 s apart, so the 100-bullet
        // spiral is all out in about 1.5 s.
        for (int i = 0; i < 100; i++) {
            Weapon type = (Weapon)(Random.Range(4, 8) % 6);
            GameObject newBullet = Instantiate(bulletPrefab[(int)type]);
            newBullet.GetComponent<BulletProcess>().bullet = new BulletProperty(pos, i * 0.2f + 2.5f + offset, 15f, i * 0.015f, BulletType.fromHak, type);
        }
    }

    public void FourPointAttack() {
        interval = 4f;
        float offset = Random.value;
        // These points lie at the middle of the bottom, right, top and left edges, each 0.5 beyond
        // the limits in GameManager.
        Vector3[] generatePos = { new Vector3(16, 0.5f, 0), new Vector3(31.5f, 9, 0), new Vector3(16, 17.5f, 0), new Vector3(0.5f, 9, 0) };

        for (int i = 0; i < 4; i++) {
            GameObject newWarning = Instantiate(warningPrefab);
            // Each warning leads its 16-bullet burst by 0.5 s; the four points fire 0.5 s apart.
            newWarning.GetComponent<WarningProcess>().warning = new WarningProperty(generatePos[i], i * 0.5f, i * 0.5f + 0.5f);
            for (int j = 0; j < 16; j++) {
                Weapon type = (Weapon)(Random.Range(4, 8) % 6);
                GameObject newBullet = Instantiate(bulletPrefab[(int)type]);
                // The (j + 0.5) term turns each 16-bullet ring by half its π/8 spacing.
                newBullet.GetComponent<BulletProcess>().bullet = new BulletProperty(generatePos[i], (j + 0.5f) * Mathf.PI / 8 + offset, 15f, i * 0.5f + 0.5f, BulletType.fromWarning, type);
            }
        }
    }

    public void TwoSideAttack() {
        interval = 3.5f;
        Vector3[] generatePos = { new Vector3(31.5f, 9, 0), new Vector3(0.5f, 9, 0) };
        // Fires two waves, released at 0.5 and 1.5 s; each fires 24-bullet rings, π/12 apart, from
        // both side points, with one random offset per wave.
        for (int i = 0; i < 2; i++) {
            float offset = Random.value;
            for (int j = 0; j < 2; j++) {
                GameObject newWarning = Instantiate(warningPrefab);
                newWarning.GetComponent<WarningProcess>().warning = new WarningProperty(generatePos[j], i, i + 0.5f);
                for (int k = 0; k < 24; k++) {
                    Weapon type = (Weapon)(Random.Range(4, 8) % 6);
                    GameObject newBullet = Instantiate(bulletPrefab[(int)type]);
                    newBullet.GetComponent<BulletProcess>().bullet = new BulletProperty(generatePos[j], (k - 0.25f) * Mathf.PI / 12 + offset, 15f, i + 0.5f, BulletType.fromWarning, type);
                }
            }
        }
    }

    public void RainAttack() {
        interval = 3.5f;
        float offset = Random.value;
        for (int i = 0; i < 10; i++) {
            for (int j = 0; j < 5; j++) {
                Weapon type = (Weapon)(Random.Range(4, 8) % 6);
                GameObject newBullet = Instantiate(bulletPrefab[(int)type]);
                // Fires 50 bullets: here angle is the starting upward speed, from 2.5 to 20.5 plus
                // the offset, and speed is the leftward speed, from 0 to 15.3, so the i = 0
                // bullets rise and fall straight.
                newBullet.GetComponent<BulletProcess>().bullet = new BulletProperty(pos, j * 4.5f + 2.5f + offset, i * 1.7f, 0f, BulletType.fall, type);
            }
        }
    }
}
