/*
 * Tests that drive a classic game through the shared harness and check how the ship handles
 * damage, pickups, boom, laser, magnet and the continue offer. Each test starts with Classic and
 * advances time with Engine.Frame, Engine.Run or RunUntil. It then reads state from ship and
 * manager fields or from the text lines returned by Do("show"). Pickups go through Pick, which
 * spawns them on the ship. Several tests turn off the ship's BoxCollider2D so that nothing touches
 * it while enemies or coins are being arranged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Damage, items, boom, laser, magnet and the continue offer.</summary>
public class ShipTests : GameTest
{
    /// <summary>
    /// Uses the first enemy prefab's bullet, so the ship is hit by the same bullet enemies fire.
    /// </summary>
    static GameObject EnemyBullet => EnemyPrefab(0).GetComponent<UbhShotCtrl>().bulletPrefab;
    static GameObject ItemPrefab(int index) => EnemyPrefab(0).GetComponent<EnemyController>().Item[index];

    /// <summary>
    /// Spawns the item on the ship and runs one frame. The item must already be deactivated by
    /// then, so callers can check its effect immediately.
    /// </summary>
    static GameObject Pick(GameObject prefab)
    {
        var item = prefab.Spawn(Ship.objectPool, Ship.transform.position);
        Engine.Frame();
        Assert.False(item.activeSelf);
        return item;
    }

    [Fact]
    public void EnemyBulletsAndRammingHurtTheShipUnlessShielded()
    {
        Classic();
        UI.genEnemy_Left.level = UI.genEnemy_Right.level = 20;
        Engine.Run(0.2f);
        var bullet = UbhObjectPool.Instance.GetGameObject(EnemyBullet, Ship.transform.position);
        Engine.Frame();
        Assert.False(bullet.activeSelf);
        // One bullet costs 2 of 10 HP, and the health bar shows 8/10 = 0.8.
        Assert.Equal(10 - 2, Ship.preHP);
        Assert.Contains("image HealthBar 0.8", Do("show"));
        Assert.True(Ship.anim.GetBool("isDamage"));
        // A camera away from (0, 0, -10) means it is shaking, and it must be back at rest 0.2 s
        // later.
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);

        var enemy = EnemyPrefab(2).Spawn(UI.genEnemy_Right.transform, Ship.transform.position).GetComponent<EnemyController>();
        float hp = enemy._Hp;
        Engine.Frame();
        // Ramming costs the enemy's prior HP / 10 + 1. For example, hp 30 costs 4 and leaves 8 - 4
        // = 4, while the enemy loses 10.
        Assert.Equal(8 - (hp / 10 + 1), Ship.preHP, 3);
        Assert.Equal(hp - 10, enemy._Hp);

        Ship.AddShield();
        UbhObjectPool.Instance.GetGameObject(EnemyBullet, Ship.transform.position);
        Engine.Frame();
        // With the shield up, the bullet leaves HP unchanged.
        Assert.Equal(8 - (hp / 10 + 1), Ship.preHP, 3);

        Ship.isShield = false;
        // At 1 HP the next 2-point bullet is lethal, which deactivates the ship and ends the game.
        Ship.preHP = 1;
        UbhObjectPool.Instance.GetGameObject(EnemyBullet, Ship.transform.position);
        Engine.Frame();
        Assert.False(Ship.gameObject.activeSelf);
        Assert.True(Manager.Instance.isEndGame);
    }

    [Fact]
    public void ItemsTakeEffectWhenPickedUpAndTimedOnesCountDown()
    {
        Classic();
        Engine.Run(0.1f);
        var coin = EnemyPrefab(0).GetComponent<EnemyController>().coin;
        Pick(coin);
        Assert.Equal(10, Ship.coin);
        Pick(EnemyPrefab(3).GetComponent<BossController>().item);
        // A coin is worth 10 and the boss item 200, giving 210.
        Assert.Equal(210, Ship.coin);
        Ship.preHP = 3;
        Pick(ItemPrefab(0));
        Assert.Equal(Ship.HPmax, Ship.preHP);
        // Three of item 2 raise the level, so model 2 replaces model 0.
        for (int i = 0; i < 3; i++) Pick(ItemPrefab(2));
        Assert.True(Ship.LvPlayers[2].activeSelf);
        Assert.False(Ship.LvPlayers[0].activeSelf);
        Pick(ItemPrefab(5));
        Assert.Contains("button Boom", Do("show"));
        // These are the timed items. While they run, the level model is hidden and it comes back
        // once all of them expire.
        foreach (int timed in new[] { 1, 3, 4, 6, 7 }) Pick(ItemPrefab(timed));
        Assert.True(Ship.isShield && Ship.shield.activeSelf && Ship.isAim && Ship.isMagnetCountDown);
        Assert.True(Ship.bulletSpread.activeSelf && Ship.laser.activeSelf);
        Assert.False(Ship.LvPlayers[2].activeSelf);

        Engine.Run(3);
        var screen = Do("show").Split('\n');
        // Fill is the third field of each "image CountDown…" line. After 3 s, 0.5 fits a 6 s
        // timer, 0.4 a 5 s laser and 0.625 an 8 s magnet, so after 8 s all of them have ended.
        foreach (var (bar, fill) in new[] { ("Shield", 0.5f), ("Aim", 0.5f), ("Spread", 0.5f), ("Laser", 0.4f), ("Magnet", 0.625f) })
            Assert.Equal(fill, float.Parse(screen.Single(l => l.StartsWith("image CountDown" + bar)).Split(' ')[2]), 1);
        Engine.Run(5);
        Assert.DoesNotContain("CountDown", Do("show"));
        Assert.False(Ship.isShield || Ship.shield.activeSelf || Ship.isAim || Ship.isMagnetCountDown);
        Assert.False(Ship.bulletSpread.activeSelf || Ship.laser.activeSelf);
        Assert.True(Ship.LvPlayers[2].activeSelf);
    }

    [Fact]
    public void BoomHitsEveryEnemyUnderTheTaggedSpawner()
    {
        Classic((2, 2, false, 0.2f, 30, 0, -1));
        // Keeps enemies from hitting the ship while it waits for four of them.
        Ship.GetComponent<BoxCollider2D>().enabled = false;
        Assert.True(RunUntil(() => Enemies.Length == 4, 3));
        Ship.AddBoom();
        Do("click Boom");
        Assert.Empty(GameObject.FindGameObjectWithTag("GenEnemy").GetComponentsInChildren<EnemyController>());
        // Only enemies under the GenEnemy-tagged spawner die, leaving 2, and the two kills pay 20
        // coins.
        Assert.Equal(2, Enemies.Length);
        Assert.Equal(20, Ship.coin);
        Assert.True(Object.FindObjectOfType<AudioSource>().isPlaying);
        Assert.DoesNotContain("button Boom", Do("show"));
    }

    [Fact]
    public void LaserKillsTheEnemiesAboveTheShipUntilItEndsAndIsOffAfterAContinue()
    {
        Classic((2, 1, false, 0.2f, 30, 0, -1));
        HoldFire();
        Assert.True(RunUntil(() => Enemies.Length == 2, 3));
        var above = Enemies[0];
        var aside = Enemies[1];
        // Puts the ship directly below the first enemy so the laser's column covers it.
        Ship.transform.position = new Vector3(above.transform.position.x, -3.5f, 0);
        Pick(ItemPrefab(6));
        Assert.True(RunUntil(() => !above.gameObject.activeSelf, 3));
        Assert.Equal(above.point, Ship.coin);
        // The other enemy survives exactly when it is at least 0.4 across from the first one.
        Assert.Equal(Mathf.Abs(aside.transform.position.x - above.transform.position.x) >= 0.4f, aside.gameObject.activeSelf);
        Assert.True(RunUntil(() => !Ship.laser.activeSelf, Ship.LasertimeItemActive));
        Assert.True(Ship.LvPlayers[0].activeSelf);

        Pick(ItemPrefab(6));
        // A lethal hit during a second laser, followed by a video continue, must leave the laser
        // off.
        Ship.OnHit(100);
        Do("wait 0.1", "click Video");
        Assert.False(Ship.laser.activeSelf);
    }

    [Fact]
    public void MagnetPullsInTheItemsWithinOneUnit()
    {
        Classic();
        Engine.Run(0.1f);
        Ship.GetComponent<BoxCollider2D>().enabled = false;
        GameObject Still(float dx)
        {
            // Gravity and velocity are zeroed so that only the magnet can move the coin.
            var coin = EnemyPrefab(0).GetComponent<EnemyController>().coin.Spawn(Ship.objectPool, Ship.transform.position + new Vector3(dx, 0, 0));
            coin.GetComponent<Rigidbody2D>().gravityScale = 0;
            coin.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            return coin;
        }
        var near = Still(0.9f);
        var far = Still(-1.5f);
        Engine.Run(0.5f);
        // Without a magnet, the coin 0.9 away stays where it was.
        Assert.Equal(Ship.transform.position.x + 0.9f, near.transform.position.x, 3);
        Ship.GetComponent<BoxCollider2D>().enabled = true;
        Pick(ItemPrefab(7));
        // The magnet collects the coin 0.9 away for 10 but leaves the one 1.5 away in place.
        Assert.True(RunUntil(() => !near.activeSelf, 0.5f));
        Assert.Equal(10, Ship.coin);
        Assert.Equal(Ship.transform.position.x - 1.5f, far.transform.position.x, 3);
    }

    [Fact]
    public void OneContinueRevivesTheShipThenTheNextDeathEndsTheGame()
    {
        Classic();
        Engine.Run(0.1f);
        Ship.AddUpLvItem();
        // Moves the ship off its spawn point so the revive can be seen resetting its position.
        Ship.transform.position = new Vector3(1, 1, 0);
        Ship.OnHit(100);
        var screen = Do("show");
        Assert.Contains("button Video", screen);
        Assert.Contains("button Cancel", screen);
        Do("wait 0.1", "click Video");
        Assert.True(Ship.gameObject.activeSelf);
        Assert.Equal(Ship.HPmax, Ship.preHP);
        Assert.Equal(Ship.pointBornPlayer.position, Ship.transform.position);
        // The level gained before death is kept through the continue.
        Assert.True(Ship.LvPlayers[1].activeSelf);
        Assert.False(Manager.Instance.isEndGame);

        Engine.Run(0.1f);
        Ship.OnHit(100);
        screen = Do("show");
        // Only one continue is offered, so the second death goes straight to the game-over score.
        Assert.DoesNotContain("button Video", screen);
        Assert.Contains("text GameOverScore", screen);

        // After Continue from game over, a later death can be cancelled, which ends on the score
        // again.
        Do("click Continue", "wait 0.1");
        Ship.OnHit(100);
        Do("wait 0.1", "click Cancel");
        Assert.Contains("text GameOverScore", Do("show"));
    }
}
