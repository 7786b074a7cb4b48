// Replacement for the ObjectPool extensions: Spawn reuses recycled copies of a prefab, Recycle
// sends a spawned object back for reuse.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    static readonly List<GameObject> recycled = new List<GameObject>();

    // The copy is placed under parent and at position before it wakes (EnemyController.OnEnable
    // reads its parent).
    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 position)
    {
        recycled.RemoveAll(go => go == null);
        var obj = recycled.Find(go => prefabOf[go] == prefab);
        if (obj != null)
        {
            recycled.Remove(obj);
            obj.transform.parent = parent;
            obj.transform.position = position;
            obj.transform.eulerAngles = Vector3.zero;
        }
        else
        {
            obj = Object.Instantiate(prefab, position, Quaternion.identity, parent);
            prefabOf[obj] = prefab;
        }
        obj.SetActive(true);
        return obj;
    }

    public static void Recycle(this GameObject obj)
    {
        if (!prefabOf.ContainsKey(obj)) { Object.Destroy(obj); return; }
        obj.SetActive(false);
        if (!recycled.Contains(obj)) recycled.Add(obj);
    }
}
