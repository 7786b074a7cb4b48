/*
 * Each frame finds the first BossController under genEnemy, places this bar's parent at its screen
 * point 0.5 units above it and fills by hp over _Hp; with no boss, or one tagged Boss2 or Boss8,
 * the bar is parked at world (1000, 1000) projected, full.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthEnemy : MonoBehaviour
{
    public GameObject genEnemy;
    private Image healthbar;
    private float maxHp;

    private void Awake() {
        healthbar = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up every frame, so a newly spawned boss is picked up.
        BossController enemy = genEnemy.GetComponentInChildren<BossController>();

        if (enemy != null){
            if (!enemy.tag.Equals("Boss2") && !enemy.tag.Equals("Boss8"))
            {
                transform.parent.position = Camera.main.WorldToScreenPoint(new Vector3(enemy.transform.position.x, enemy.transform.position.y + 0.5f, 0));
                healthbar.fillAmount = enemy.hp / enemy._Hp;
            }
            else
            {
                transform.parent.position = Camera.main.WorldToScreenPoint(new Vector3(1000, 1000, 0));
                healthbar.fillAmount = 1;
            }
        }
        else {
            transform.parent.position = Camera.main.WorldToScreenPoint(new Vector3(1000,1000,0));
            healthbar.fillAmount = 1;
        }
    }
}
