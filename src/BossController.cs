using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossController : MonoBehaviour
{
    public int point;
    public float maxHp;
    public float hp;
    public float _Hp;
    private Vector3 savePos;
    public Vector3[] path;

    public GameObject item;
    public GameObject coin;
    public int countCoin;

    public bool isMove;
    public bool isRotate;
    public float speedRotate;
    public float speedMove;

    public GenEnemy genEnemy;

    public GameObject explosion;

    private Transform objectPool;

    private float height;
    private float width;

    private void Awake()
    {
        objectPool = GameObject.FindGameObjectWithTag("ObjectPool").transform;
        // This is the world-space x span of Screen.height pixels. Later code uses half of it plus
        // 0.5 as a point just past the screen edge.
        height = (Camera.main.ScreenToWorldPoint(new Vector3(Screen.height, 0, 0)).x - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x);
        width = (Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x);
    }

    private void OnEnable()
    {
        genEnemy = transform.parent.GetComponent<GenEnemy>();
        path = genEnemy.listPath.ToArray();

        // level / 10 is integer division, so the bonus grows every ten levels. For example, maxHp
        // 100 at level 23 gives 100 + 2 * 25 = 150; levels 0 to 9 add nothing.
        _Hp = maxHp + (genEnemy.level / 10) * (maxHp / 4);
        hp = maxHp + (genEnemy.level / 10) * (maxHp / 4);

        if (isMove)
        {
            if (speedMove > 0)
            { 
                transform.position = path[0];
            }
            else
            {
                transform.position = new Vector3(0, 4.25f, 0);
            }

            // The resting spot is saved, the boss is placed above the screen, and then it slides
            // down onto that spot for 2.5 s before ActiveBoss runs.
            savePos = transform.position;
            transform.position = new Vector3(0, (height / 2) + 0.5f, 0);
            transform.DOMove(savePos, 2.5f).SetEase(Ease.Linear).OnComplete(ActiveBoss);
        }
        else
        {
            ActiveBoss();
        }

    }

    /// <summary>
    /// A boss on a path moves as a whole, so only its own tweens are killed. A static boss moves
    /// its children instead, so their tweens and its own entry slide are killed and the children
    /// are reset to the boss centre for the next enable.
    /// </summary>
    private void OnDisable()
    {
        if (isMove && speedMove > 0)
        {
            transform.DOKill();
        }
        else
        {
            EnemyController[] listChilds = gameObject.GetComponentsInChildren<EnemyController>();
            foreach (EnemyController listChild in listChilds)
            {
                listChild.transform.DOKill();
                listChild.transform.localPosition = Vector3.zero;
            }
            transform.DOKill();
        }
    }

    void ActiveBoss()
    {
        if (isMove && speedMove > 0)
        {
            if (!isRotate)
            {
                transform.DOPath(path, speedMove, PathType.Linear, PathMode.Full3D).SetLoops(-1).SetEase(Ease.Linear);
            }
            else
            {
                transform.DOPath(path, speedMove, PathType.Linear, PathMode.Full3D).SetLoops(-1).SetEase(Ease.Linear);
                transform.DORotate(new Vector3(0, 0, 360), speedRotate, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
            }
        }
        else
        {
            // A static boss keeps still and releases its child parts one at a time.
            StartCoroutine(ChildCanMove());
        }
    }

    /// <summary>
    /// Each child starts 0.1 s after the previous one, so n children finish starting after n * 0.1
    /// s.
    /// </summary>
    private IEnumerator ChildCanMove()
    {
        var listChilds = gameObject.GetComponentsInChildren<EnemyController>();
        foreach (var listChild in listChilds)
        {
            yield return new WaitForSeconds(0.1f);
            listChild.Move(10);
        }
    }

    public void Die()
    {
        var rootObject = transform.root;

        // A count of 1 means this is the last boss left under the root, so the item drops only
        // once per boss group.
        if (rootObject.GetComponentsInChildren<BossController>().Length == 1)
        {
            // Only the item with id 4 is thrown upward with a spin; other items appear at rest.
            if (item.GetComponent<Item>().id == 4)
            {
                var itemTem = Instantiate(item, ExplosionPos(), Quaternion.identity);
                var random = Random.Range(-12, 12);
                var random2 = Random.Range(30, 35);
                itemTem.GetComponent<Rigidbody2D>().AddForce(new Vector2(random, random2));
                itemTem.GetComponent<Rigidbody2D>().AddTorque(4.5f);

            }
            else
            {
                Instantiate(item, ExplosionPos(), Quaternion.identity);
            }
        }

        explosion.Spawn(transform.parent, ExplosionPos());

        for (int i = 0; i < countCoin; i++)
        {
            var coins = coin.Spawn(objectPool, ExplosionPos());
            var random = Random.Range(-12, 12);
            var random2 = Random.Range(30, 35);
            coins.GetComponent<Rigidbody2D>().AddForce(new Vector2(random, random2));
            coins.GetComponent<Rigidbody2D>().AddTorque(4.5f);
        }

        // The reward is added after the boss is recycled.
        gameObject.Recycle();
        PlaneController.Instance.AddCoin(point);
    }

    /// <summary>
    /// A moving boss explodes where it is. A static boss uses its first child past the middle of
    /// the child list, with the point clamped to x in [-2.5, 2.5] and y in [-4.5, 4.5], or where
    /// it is when no child is past the middle.
    /// </summary>
    public Vector3 ExplosionPos()
    {
        var pos = transform.position;

        if (isMove)
        {
            pos = transform.position;
        }
        else
        {
            var childs = GetComponentsInChildren<EnemyController>(true);
            var i = 0;

            foreach (var child in childs)
            {
                // With 5 children, 5 / 2 = 2, so the child at position 3 is used. With 2 or fewer
                // children no child passes the test, and the boss's own position is used.
                if (i > childs.Length / 2)
                {
                    pos = child.transform.position;

                    if (pos.x < -2.5f) pos.x = -2.5f;
                    if (pos.x > 2.5f) pos.x = 2.5f;

                    if (pos.y < -4.5f) pos.y = -4.5f;
                    if (pos.y > 4.5f) pos.y = 4.5f;

                    return pos;
                }
                i++;
            }
        }

        return pos;
    }
}
