using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Bosses, their parts and health bar, and the electric hazard.</summary>
public class BossTests : GameTest
{
    static BossController RightBoss => UI.genEnemy_Right.GetComponentInChildren<BossController>();
    static BossController LeftBoss => UI.genEnemy_Left.GetComponentInChildren<BossController>();

    static void BossLevel(int id)
    {
        Classic((id, 1, false, 1, 8, 2, id == 3 ? 12 : 13), (2, 1, false, 1, 30, 0, -1));
        HoldFire();
        Ship.GetComponent<BoxCollider2D>().enabled = false;
        Assert.True(RunUntil(() => RightBoss != null && LeftBoss != null, 3));
    }

    [Fact]
    public void MovingBossSlidesInLoopsItsPathUnderItsHealthBar()
    {
        BossLevel(3);
        var boss = RightBoss;
        Assert.Equal(new Vector3(0, 5.5f, 0), boss.transform.position);
        Engine.Run(2.5f);
        Assert.Equal(new Vector3(2, 3.5f, 0), boss.transform.position);
        Engine.Run(4);
        Assert.Equal(-2, boss.transform.position.x, 1);
        Engine.Run(8);
        Assert.Equal(-2, boss.transform.position.x, 1);

        boss.GetComponentsInChildren<EnemyController>()[0].HitEnemy(6);
        boss.GetComponentsInChildren<EnemyController>()[1].HitEnemy(9);
        Assert.Equal(boss.maxHp - 15, boss.hp);
        Time.timeScale = 0;
        Engine.Frame();
        var bar = Object.FindObjectOfType<HealthEnemy>();
        Assert.Equal(Camera.main.WorldToScreenPoint(boss.transform.position + new Vector3(0, 0.5f, 0)), bar.transform.parent.position);
        Assert.Equal(0.5f, bar.GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
    }

    [Fact]
    public void TheLastBossToDieThrowsItsItemBesideCoinsAndAnExplosion()
    {
        BossLevel(3);
        LeftBoss.GetComponentInChildren<EnemyController>().HitEnemy(100);
        Assert.Null(GameObject.Find("BigCoin(Clone)"));
        Assert.Equal(100, Ship.coin);
        Assert.Equal(5, Count("Item"));

        var boss = RightBoss;
        boss.GetComponentInChildren<EnemyController>().HitEnemy(100);
        var item = GameObject.Find("BigCoin(Clone)");
        Assert.True(item.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.False(boss.gameObject.activeSelf);
        Assert.Equal(200, Ship.coin);
        var explosion = UI.genEnemy_Right.GetComponentInChildren<ExplosionBoss>();
        Engine.Run(1.1f);
        Assert.True(explosion != null && !explosion.gameObject.activeSelf);
    }

    [Fact]
    public void StaticBossReleasesItsPartsOneByOneWithNoBarWhilePathEnemiesLoop()
    {
        BossLevel(4);
        var parts = RightBoss.GetComponentsInChildren<EnemyController>();
        var start = parts.Select(p => p.transform.position).ToArray();
        Engine.Run(0.14f);
        Assert.NotEqual(start[0], parts[0].transform.position);
        Assert.Equal(start[2], parts[2].transform.position);
        Engine.Run(0.3f);
        Assert.NotEqual(start[2], parts[2].transform.position);
        Assert.True(Object.FindObjectOfType<HealthEnemy>().transform.parent.position.x > Screen.width);

        var spawner = UI.genEnemy_Left;
        spawner.listPath.AddRange(spawner.path.listPath[2]);
        var enemy = EnemyPrefab(1).Spawn(spawner.transform, spawner.transform.position);
        Engine.Run(spawner.speedMove + 1);
        var position = enemy.transform.position;
        Engine.Frame();
        Assert.NotEqual(position, enemy.transform.position);
    }

    [Fact]
    public void APartThatCanMoveSetsOffAsItsBossWakes()
    {
        EnemyPrefab(4).GetComponentsInChildren<EnemyController>(true)[2].canMove = true;
        BossLevel(4);
        var parts = RightBoss.GetComponentsInChildren<EnemyController>();
        Engine.Run(0.06f);
        Assert.Equal(new Vector3(-1, 0, 0), parts[0].transform.localPosition);
        Assert.NotEqual(new Vector3(1, 0, 0), parts[2].transform.localPosition);
    }

    [Fact]
    public void ElectricAbsorbsPlayerBulletsAndKillsTheShip()
    {
        BossLevel(4);
        Engine.Run(2);
        var electric = Object.FindObjectsOfType<Electric>()[0];
        // A player bullet is taken from the pool right on top of the electric, so the next frame's
        // trigger check finds them overlapping.
        var bullet = UbhObjectPool.Instance.GetGameObject(Ship.LvPlayers[0].GetComponent<UbhShotCtrl>().bulletPrefab, electric.transform.position);
        Engine.Frame();
        Assert.False(bullet.activeSelf);
        Assert.Equal(2, Object.FindObjectsOfType<ExplosionBullet>().Count(e => e.name == "HitEffect(Clone)"));

        Ship.GetComponent<BoxCollider2D>().enabled = true;
        // With the shield on, the electric still kills the ship, and the Video button then
        // appears.
        Ship.isShield = true;
        Ship.transform.position = electric.transform.position;
        Engine.Frame();
        Assert.False(Ship.gameObject.activeSelf);
        Assert.Contains("button Video", Do("show"));
    }
}
