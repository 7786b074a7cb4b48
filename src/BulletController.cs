/*
 * Holds the _Power value that EnemyController subtracts on a hit; Awake makes the body kinematic,
 * and the component switches itself off on enable and in Update.
 */
using UnityEngine;
using DG.Tweening;

public class BulletController : MonoBehaviour {
    

    public float _Power;
    public GenEnemy genEnemy;
    private Rigidbody2D rigid;
    void Awake()
    {
        genEnemy = GameObject.FindGameObjectWithTag("GenEnemy").GetComponent<GenEnemy>();
        rigid = gameObject.GetComponent<Rigidbody2D>();
        rigid.isKinematic = true;
        enabled = false;
    }

    void Update()
    {
        enabled = false;
    }

    private void OnEnable()
    {
        this.enabled = false;
    }
    private void OnDisable()
    {

    }
}
