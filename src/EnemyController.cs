/*
 * Drives one pooled enemy. On enable it reads a sprite and level-scaled health from GenEnemy,
 * starts shooting, and starts the tween that typePath picks. Straight and path tweens end in
 * EnemyDie; in queue mode the path ends in ToLine instead, which flies to a grid slot, and Fall
 * and Falling then zigzag it off the bottom. Children of a boss follow the boss's path and pass
 * all damage to the boss's shared hp. Rewards are paid only when health is gone; leaving the
 * screen just recycles the object.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EnemyController : MonoBehaviour
{
    public Sprite[] spriteEnemy;

    public int point;

    public float speedMove;

    public bool canMove;
    public TypePath typePath;

    public float maxHp;
    public float _Hp;

    public bool isBoss;
    public bool isChildOfBoss;
    public bool isRotate;
    public float speedRotate;

    public int index;

    public int countCoin;

    public GameObject coin;

    public GameObject explosion;
    public GameObject explosionBulletPlayer;

    private GenEnemy genEnemy;
    private Transform objectPool;

    public List<Vector3> listPath = new List<Vector3>();
    public List<GameObject> Item;

    private float height;
    private float width;
    private int row = 4;

    private Vector3 posOfQueue;

    private void Awake()
    {
        // This is the world distance across Screen.height pixels measured along x. When both axes
        // share one scale, as with an orthographic camera, it equals the visible world height.
        height = (Camera.main.ScreenToWorldPoint(new Vector3(Screen.height, 0, 0)).x - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x);
        width = (Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x);
        objectPool = GameObject.FindGameObjectWithTag("ObjectPool").transform;
    }

    private void OnEnable()
    {
        // The object is pooled and re-enabled, so the list is emptied first; the boss branch and
        // Move both append to it.
        listPath.Clear();
        genEnemy = transform.GetComponentInParent<GenEnemy>();

        if (!isChildOfBoss)
        {

            // A path value of -1 at this level keeps the prefab's sprite; otherwise typePath at
            // the level picks an index into spriteEnemy.
            if (genEnemy.data.path[genEnemy.level] != -1)
            {
                transform.GetChild(0).GetComponentInChildren<SpriteRenderer>().sprite = spriteEnemy[genEnemy.data.typePath[genEnemy.level]];
            }

            // level / 10 is integer division, so health rises once every ten levels: maxHp 30 at
            // level 25 gives 30 + 2 × 10 = 50.
            _Hp = maxHp + (genEnemy.level / 10) * (maxHp / 3);

            if (genEnemy.isQueue)
            {
                index = genEnemy.index;
            }

            if (GetComponent<UbhShotCtrl>() != null) GetComponent<UbhShotCtrl>().StartShotRoutine();
        }
        else
        {
            // Copies the boss's path here so Move has waypoints when BossController later calls
            // Move(10) on its children.
            var bossController = transform.parent.GetComponent<BossController>();

            for (int i = 0; i < bossController.path.Length; i++)
            {
                listPath.Add(bossController.path[i]);
            }

            // Calls StartShotRoutine on every UbhShotCtrl under the boss, siblings included, each
            // time one child is enabled.
            var listMult = bossController.GetComponentsInChildren<UbhShotCtrl>();

            foreach (var mult in listMult)
            {
                mult.StartShotRoutine();
            }
        }

        if (isRotate)
        {
            transform.DORotate(new Vector3(0, 0, 360), speedRotate, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
        }

        // This runs after listPath has been reset and, for boss children, filled;
        // genEnemy.speedMove is passed on as the tween duration.
        if (canMove && typePath != TypePath.none)
        {
            Move(genEnemy.speedMove);
        }
    }

    private void OnDisable()
    {
        transform.DOKill();
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag.Equals("PlayerBullet"))
        {
            var posBullet = c.transform.position;

            // The position is read before the bullet goes back to the pool.
            UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(c.gameObject, false);

            // A bullet sitting exactly at the origin is released, but it shows no effect and deals
            // no damage.
            if (posBullet != Vector3.zero)
            {
                explosionBulletPlayer.Spawn(objectPool, posBullet);
                BulletController bullet = c.GetComponent<BulletController>();
                HitEnemy(bullet._Power);
            }
        }
    }

    public void HitEnemy(float power)
    {
        // Boss children share the boss's hp, so a hit on any child can bring it to zero and call
        // BossController.Die.
        if (isChildOfBoss)
        {
            var boss = transform.parent.GetComponent<BossController>();
            boss.hp -= power;

            if (boss.hp <= 0)
            {
                boss.Die();
            }
        }
        else
        {
            _Hp -= power;

            if (_Hp <= 0)
            {
                EnemyDie();
            }
        }
    }

    public void EnemyDie()
    {
        // Rewards follow only a kill. When a tween's OnComplete calls this with health left, the
        // enemy is only stopped and recycled below.
        if (_Hp <= 0)
        {
            explosion.Spawn(objectPool, transform.position);
            // The integer range excludes its top, so this gives 0 to 99. Each of the eight values
            // tested below drops one of Item[0] to Item[7], which gives each item a 1% chance;
            // Item needs at least eight entries.
            int random = Random.Range(0, 100);

            if (random == 0)
            {
                GameObject itemObj = Item[0].Spawn(objectPool, transform.position);
                // The integer ranges give a sideways push of -5 to 4 and an upward push of 30 to
                // 34, plus a fixed spin.
                var random1 = Random.Range(-5, 5);
                var random2 = Random.Range(30, 35);
                itemObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(random1, random2));
                itemObj.GetComponent<Rigidbody2D>().AddTorque(4.5f);
            }
            else if (random == 9)
            {
                GameObject itemObj = Item[1].Spawn(objectPool, transform.position);
                var random1 = Random.Range(-5, 5);
                var random2 = Random.Range(30, 35);
                itemObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(random1, random2));
                itemObj.GetComponent<Rigidbody2D>().AddTorque(4.5f);
            }
            else if (random == 15)
            {
                GameObject itemObj = Item[2].Spawn(objectPool, transform.position);
                var random1 = Random.Range(-5, 5);
                var random2 = Random.Range(30, 35);
                itemObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(random1, random2));
                itemObj.GetComponent<Rigidbody2D>().AddTorque(4.5f);
            }
            else if (random == 26)
            {
                GameObject itemObj = Item[3].Spawn(objectPool, transform.position);
                var random1 = Random.Range(-5, 5);
                var random2 = Random.Range(30, 35);
                itemObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(random1, random2));
                itemObj.GetComponent<Rigidbody2D>().AddTorque(4.5f);
            }
            else if (random == 34)
            {
                GameObject itemObj = Item[4].Spawn(objectPool, transform.position);
                var random1 = Random.Range(-5, 5);
                var random2 = Random.Range(30, 35);
                itemObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(random1, random2));
                itemObj.GetComponent<Rigidbody2D>().AddTorque(4.5f);
            }
            else if (random == 40)
            {
                GameObject itemObj = Item[5].Spawn(objectPool, transform.position);
                var random1 = Random.Range(-5, 5);
                var random2 = Random.Range(30, 35);
                itemObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(random1, random2));
                itemObj.GetComponent<Rigidbody2D>().AddTorque(4.5f);
            }
            else if (random == 48)
            {
                GameObject itemObj = Item[6].Spawn(objectPool, transform.position);
                var random1 = Random.Range(-5, 5);
                var random2 = Random.Range(30, 35);
                itemObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(random1, random2));
                itemObj.GetComponent<Rigidbody2D>().AddTorque(4.5f);
            }
            else if (random == 58)
            {
                GameObject itemObj = Item[7].Spawn(objectPool, transform.position);
                var random1 = Random.Range(-5, 5);
                var random2 = Random.Range(30, 35);
                itemObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(random1, random2));
                itemObj.GetComponent<Rigidbody2D>().AddTorque(4.5f);
            }

            for (int i = 0; i < countCoin; i++)
            {
                GameObject coins = coin.Spawn(objectPool, transform.position);
                // Picks coin sprite 0, 1 or 2 from the spawned coin's Item component.
                coins.GetComponent<SpriteRenderer>().sprite = coins.GetComponent<Item>().coin[Random.Range(0, 3)];
                var random1 = Random.Range(-5, 5);
                var random2 = Random.Range(30, 35);
                coins.GetComponent<Rigidbody2D>().AddForce(new Vector2(random1, random2));
                coins.GetComponent<Rigidbody2D>().AddTorque(4.5f);
            }
            PlaneController.Instance.AddCoin(point);
        }

        transform.DOKill();
        gameObject.Recycle();
    }

    /// <summary>
    /// speedMove is used as the tween duration in seconds, so larger values move more slowly.
    /// </summary>
    public void Move(float speedMove)
    {
        if (typePath == TypePath.line)
        {
            // Slides straight down to half a unit below the bottom edge; EnemyDie then recycles it
            // with no reward unless health is already gone.
            transform.DOMoveY(-(height / 2 + 0.5f), speedMove).SetEase(Ease.Linear).OnComplete(EnemyDie);
        }
        else if (typePath == TypePath.path)
        {
            if (!isChildOfBoss)
            {
                // Queue-mode enemies hide their child particle system; other path enemies show it.
                if (genEnemy.isQueue)
                {
                    GetComponentInChildren<ParticleSystem>(true).gameObject.SetActive(false);
                }
                else
                {
                    GetComponentInChildren<ParticleSystem>(true).gameObject.SetActive(true);
                }
                // Copies GenEnemy's shared path into this enemy's own list before ClearListPath is
                // called on GenEnemy, so the tween keeps its own copy.
                for (int i = 0; i < genEnemy.listPath.Count; i++)
                {
                    listPath.Add(genEnemy.listPath[i]);
                }

                genEnemy.ClearListPath();
            }
            // CatmullRom curves through the waypoints, and the small SetLookAt lookahead turns the
            // enemy along its direction of travel.
            var pathTween = transform.DOPath(listPath.ToArray(), speedMove, PathType.CatmullRom, PathMode.TopDown2D).SetEase(Ease.Linear).SetLookAt(0.001f);
            // While any BossController exists in the scene the path loops; otherwise a non-queue
            // enemy is recycled at the end and a queue enemy moves on to ToLine.
            var boss = FindObjectOfType<BossController>();

            if (boss != null)
            {
                pathTween.SetLoops(-1);
            }
            else if (!genEnemy.isQueue)
            {
                pathTween.OnComplete(EnemyDie);
            }
            else
            {
                pathTween.OnComplete(ToLine);
            }
        }
    }

    /// <summary>
    /// Turns over 0.1 s to face the segment from waypoint i to i + 1, unless a constant spin is
    /// running; i must be below listPath.Count - 1.
    /// </summary>
    void OnReachWayPoint(int i)
    {
        if (!isRotate)
        {
            transform.DOLocalRotate(new Vector3(0, 0, CalculateAngle(listPath[i + 1], listPath[i]) + 90), 0.1f, RotateMode.Fast);
        }
    }

    /// <summary>
    /// Vector2.Angle is unsigned, so the sign comes from whether vec2 lies lower: going from (0,0)
    /// to (0,-1) gives 90 × -1 = -90 degrees.
    /// </summary>
    float CalculateAngle(Vector2 vec2, Vector2 vec1)
    {
        Vector2 direction = vec2 - vec1;
        float slopeSign = vec2.y < vec1.y ? -1 : 1;
        return Vector2.Angle(Vector2.right, direction) * slopeSign;
    }

    public void ToLine()
    {
        // Column is index % 4 and row is index / 4. With count 8 the divisor is 16 / 4 - 1 = 3;
        // with width 6, index 5 lands at x = 5 / 3 × 1 + 0.5 - 3 ≈ -0.83 and y = height / 2 - 2.
        posOfQueue = new Vector3((width - 1) / ((genEnemy.data.count[genEnemy.level] * 2) / row - 1) * (index % 4) + 0.5f - (width / 2),
            height / 2 - ((index / 4) + 1), 0f);
        transform.DORotate(new Vector3(0, 0, -90), 1f, RotateMode.Fast);
        transform.DOMove(posOfQueue, 1f).OnComplete(Fall);
    }

    public void Fall()
    {
        // Clearing right after the start works because Falling's first step is the 2.5 s wait, so
        // nothing is added before the list is emptied.
        StartCoroutine(Falling());
        listPath.Clear();
    }
    IEnumerator Falling ()
    {
        yield return new WaitForSeconds(2.5f);
        Vector3 path = transform.position;
        listPath.Add(path);
        int check = 0;
        // Zigzags down two units per step, one unit left and then one right. With height 10 and a
        // start at (0, 3), y goes 1, -1, -3, -5, -7 and stops once below -5.5.
        do
        {
            if (check == 0)
            {
                path = new Vector3((path.x - 1), (path.y - 2), path.z);
                check = 1;
            }
            else
            {
                path = new Vector3((path.x + 1), (path.y - 2), path.z);
                check = 0;
            }
            listPath.Add(path);
        } while (path.y > -(height / 2 + 0.5f));
        // Follows the zigzag over two seconds; EnemyDie at the end recycles the enemy without
        // reward while health remains.
        transform.DOPath(listPath.ToArray(), 2f, PathType.CatmullRom, PathMode.TopDown2D).SetEase(Ease.Linear).SetLookAt(0.001f).OnComplete(EnemyDie);
    }

}
