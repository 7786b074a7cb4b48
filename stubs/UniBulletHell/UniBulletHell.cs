// Replacement for the Uni Bullet Hell plug-in: its singleton base, its bullet pool and a shot that
// fires its bullet prefab straight on at a set interval, speed and angle.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UbhSingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    // The one in the scene: set in Awake, or found when unset or destroyed.
    public static T Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<T>();
            return instance;
        }
    }

    protected virtual void Awake() { instance = this as T; }
}

public class UbhObjectPool : UbhSingletonMonoBehavior<UbhObjectPool>
{
    // Every copy the pool made, with its prefab; an inactive copy is free for reuse.
    readonly List<(GameObject copy, GameObject prefab)> copies = new List<(GameObject, GameObject)>();

    public GameObject GetGameObject(GameObject prefab, Vector3 position)
    {
        foreach (var c in copies)
            if (c.prefab == prefab && c.copy != null && !c.copy.activeSelf)
            {
                c.copy.transform.position = position;
                c.copy.SetActive(true);
                return c.copy;
            }
        var go = Instantiate(prefab, position, Quaternion.identity, transform);
        go.SetActive(true);
        copies.Add((go, prefab));
        return go;
    }

    public void ReleaseGameObject(GameObject go, bool destroy)
    {
        if (destroy) Destroy(go);
        else go.SetActive(false);
    }
}

public class UbhShotCtrl : MonoBehaviour
{
    public GameObject bulletPrefab;
    public float interval = 0.2f;   // seconds between bullets
    public float speed = 5f;
    public float angle = 90f;       // degrees: 90 up, 270 down
    bool shooting;

    public void StartShotRoutine()
    {
        if (shooting) return;
        shooting = true;
        StartCoroutine(Shoot());
    }

    IEnumerator Shoot()
    {
        while (true)
        {
            var bullet = UbhObjectPool.Instance.GetGameObject(bulletPrefab, transform.position);
            float r = angle * System.MathF.PI / 180;
            bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(System.MathF.Cos(r), System.MathF.Sin(r)) * speed;
            yield return new WaitForSeconds(interval);
        }
    }

    void OnDisable() { shooting = false; }
}
