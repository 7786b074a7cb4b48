/*
 * Trigger hazard: a collider tagged Player makes the plane die, and one tagged PlayerBullet spawns
 * the bullet explosion under the ObjectPool-tagged transform, then releases the bullet to
 * UbhObjectPool.
 */
using UnityEngine;

public class Electric : MonoBehaviour
{
    private Transform objectPool;
    public GameObject explosionBulletPlayer;

    private void Start () {
        objectPool = GameObject.FindGameObjectWithTag("ObjectPool").transform;
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag.Equals("Player")) {
            PlaneController.Instance.Die();
        }
        if (collision.tag.Equals("PlayerBullet")) {
            explosionBulletPlayer.Spawn(objectPool, collision.transform.position);
            UbhObjectPool.Instance.ReleaseGameObject(collision.gameObject, false);
        }
    }
}
