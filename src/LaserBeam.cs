using UnityEngine;

/// <summary>
/// The laser's beam grows from the ship up to the top of the screen and, every frame it is on,
/// damages the enemies in its path through EnemyController.HitEnemy.
/// </summary>
public class LaserBeam : MonoBehaviour
{
    private float length;
    private float speedGrow = 25;
    private float halfWidth = 0.4f;
    private float powerPerSecond = 30;

    void Update()
    {
        float top = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        length = Mathf.Min(length + speedGrow * Time.deltaTime, top - transform.position.y);

        foreach (EnemyController enemy in FindObjectsOfType<EnemyController>())
        {
            // An enemy killed earlier in this loop (or a boss part whose boss died) is skipped.
            Vector3 pos = enemy.transform.position;
            if (enemy.gameObject.activeInHierarchy && Mathf.Abs(pos.x - transform.position.x) < halfWidth
                && pos.y > transform.position.y && pos.y < transform.position.y + length)
            {
                enemy.HitEnemy(powerPerSecond * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Sets the beam back to nothing, so the next laser grows afresh.
    /// </summary>
    public void Reset()
    {
        length = 0;
    }
}
