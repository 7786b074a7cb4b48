/*
 * Plays Classic and Freestyle through commands and checks waves, levels, ship movement, shots,
 * pools and the waypoints each path type gives. Width and Height are the camera view in world
 * units: orthographicSize is half the height, and the width follows from the screen's aspect
 * ratio. Most tests replace the data with one short level written as enemy id, count, queue,
 * delay, speed, path type and path, and several also silence the guns or switch the ship's
 * collider off.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Classic and Freestyle play, moving, shooting, flight patterns and the screen edges.</summary>
public class PlayTests : GameTest
{
    static float Width => 2 * Camera.main.orthographicSize * Screen.width / Screen.height;
    static float Height => 2 * Camera.main.orthographicSize;

    [Fact]
    public void ClassicPlaysTheDataLevelByLevel()
    {
        Classic();
        Assert.Equal(0, PlayerPrefs.GetInt("Mode"));
        var data = Resources.Load<Data>("data").list;
        // The data's first 50 levels go to the right spawner and the next 50 to the left.
        Assert.Equal(data.Take(50).Select(e => e.idEnemy), UI.genEnemy_Right.data.idEnemy);
        Assert.Equal(data.Skip(50).Select(e => e.idEnemy), UI.genEnemy_Left.data.idEnemy);
        Engine.Run(1.6f);
        var screen = Do("show");
        foreach (var shown in new[] { "text LevelText Level 1", "text Level 01", "image HealthBar 1", "image BgLevel 1", "tag Enemy" })
            Assert.Contains(shown, screen);

        // When the left spawner reaches level 1 the first wave is over. No enemies are left, both
        // sides are at level 1, the left side spawned only EnemyB, and the right side spawned
        // level 0's count.
        Assert.True(RunUntil(() => UI.genEnemy_Left.level == 1, 30));
        Assert.Empty(Enemies);
        Assert.Equal(1, UI.genEnemy_Right.level);
        Assert.All(UI.genEnemy_Left.GetComponentsInChildren<EnemyController>(true), e => Assert.Equal("EnemyB(Clone)", e.name));
        Assert.Equal(data[0].count, UI.genEnemy_Right.GetComponentsInChildren<EnemyController>(true).Length);
        Engine.Run(1);
        Assert.Contains("text LevelText Level 2", Do("show"));
    }

    [Fact]
    public void FreestyleDropsEnemiesFromBothSidesOnAOneHitLife()
    {
        Do("click Freestyle");
        Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
        Engine.Run(7);
        var screen = Do("show");
        Assert.DoesNotContain("HealthBar", screen);
        Assert.DoesNotContain("BgLevel", screen);
        Assert.NotEmpty(UI.genEnemy_Left.GetComponentsInChildren<EnemyController>());
        Assert.NotEmpty(UI.genEnemy_Right.GetComponentsInChildren<EnemyController>());
        Assert.All(Enemies, e => Assert.Equal(TypePath.line, e.typePath));
        Ship.OnHit(1);
        Assert.Contains("button Video", Do("show"));
    }

    [Fact]
    public void FreestyleSpawnsFasterAfter100sAndChangesSpeedAfter300s()
    {
        Do("click Freestyle");
        Ship.isShield = true;
        var seen = new HashSet<EnemyController>();
        var speeds = new List<float>();
        // Counts enemies that newly appear under the right spawner from time from up to time to,
        // and records the spawner's speed on each frame where one appears. The seen set is rebuilt
        // from the current children every frame.
        int Spawns(float from, float to)
        {
            int spawned = 0;
            while (Time.time < to)
            {
                Engine.Frame();
                var now = UI.genEnemy_Right.GetComponentsInChildren<EnemyController>();
                if (Time.time >= from) spawned += now.Count(e => !seen.Contains(e));
                if (Time.time >= from && now.Any(e => !seen.Contains(e))) speeds.Add(UI.genEnemy_Right.speedMove);
                seen = new HashSet<EnemyController>(now);
            }
            return spawned;
        }
        // Fifteen spawns in the 60 s from 38.9 s mean one every 4 s. Twenty in the 60 s from 130.9
        // s mean one every 3 s. After 300 s the speed is only ever 3 or 5.
        Assert.Equal(15, Spawns(38.9f, 98.9f));
        Assert.Contains(speeds, s => s > 3 && s < 5);
        Assert.Equal(20, Spawns(130.9f, 190.9f));
        speeds.Clear();
        Spawns(310, 350);
        Assert.NotEmpty(speeds);
        Assert.All(speeds, s => Assert.True(s == 3 || s == 5));
    }

    [Fact]
    public void DirectMoveEasesTheShipTowardTheFingerOverTheBackground()
    {
        Classic();
        Do("touch 700 800", "wait 1");
        var finger = Camera.main.ScreenToWorldPoint(new Vector3(700, 800, 0));
        Assert.Equal(finger.x, Ship.transform.position.x, 1);
        // The ship settles at the finger's x and distanceToHand above its y. Touching the corner
        // pins it 0.25 from the left edge and 0.5 above the bottom, plus that offset.
        Assert.Equal(finger.y + Ship.distanceToHand, Ship.transform.position.y, 1);
        Do("touch 0 0", "wait 1");
        Assert.Equal(-Width / 2 + 0.25f, Ship.transform.position.x, 1);
        Assert.Equal(-Height / 2 + 0.5f + Ship.distanceToHand, Ship.transform.position.y, 1);

        var rest = Ship.transform.position;
        GameObject.Find("Background").SetActive(false);
        // With the Background object off, a touch no longer moves the ship.
        Do("touch 540 960", "wait 0.5");
        Assert.Equal(rest, Ship.transform.position);
    }

    [Fact]
    public void TouchMoveDragsTheShipFromANewAnchorAfterEachRelease()
    {
        Do("click Setting", "click Touch", "click Back", "click Classic", "wait 1");
        var start = Ship.transform.position;
        Do("touch 540 960", "wait 0.1", "touch 648 1152", "wait 0.1");
        // A drag of 108 by 192 pixels moves the ship 0.5625 by 1 units, which is 192 pixels per
        // unit on both axes.
        Assert.Equal(start + new Vector3(0.5625f, 1, 0), Ship.transform.position);
        Do("release", "wait 0.1", "touch 100 100", "wait 0.1");
        // After a release the next touch only sets a new anchor, so the ship stays put. A drag of
        // 1800 pixels up then stops it one unit below the top edge.
        Assert.Equal(start + new Vector3(0.5625f, 1, 0), Ship.transform.position);
        Do("touch 100 1900", "wait 0.1");
        Assert.Equal(Height / 2 - 1, Ship.transform.position.y, 3);

        // Once the game has ended, dragging no longer moves the ship.
        Manager.Instance.isEndGame = true;
        var end = Ship.transform.position;
        Do("release", "wait 0.1", "touch 540 960", "wait 0.1", "touch 800 1500", "wait 0.1");
        Assert.Equal(end, Ship.transform.position);
    }

    [Fact]
    public void GunBulletsHitEnemiesForTheirPowerAndComeBackFromThePool()
    {
        Classic((2, 1, false, 1, 30, 0, -1));
        Assert.True(RunUntil(() => Enemies.Length == 2, 3));
        var target = Enemies[0];
        // Placed under the target at y -3.5, the ship's first bullet takes exactly 1 hp. The kill
        // then pays point coins, drops at least countCoin items and leaves an explosion that is
        // gone a second later.
        Ship.transform.position = new Vector3(target.transform.position.x, -3.5f, 0);
        Assert.True(RunUntil(() => target._Hp < target.maxHp, 3));
        Assert.Equal(target.maxHp - 1, target._Hp);
        Assert.True(RunUntil(() => !target.gameObject.activeSelf, 3));
        Assert.Equal(target.point, Ship.coin);
        Assert.True(Count("Item") >= target.countCoin);
        var explosion = GameObject.Find("Explosion(Clone)");
        Assert.NotNull(explosion);
        Engine.Run(1);
        Assert.False(explosion.activeSelf);
    }

    [Fact]
    public void BulletsAndItemsThatLeaveTheScreenGoBackToTheirPools()
    {
        Classic((2, 1, false, 1, 30, 0, -1));
        Engine.Run(2);
        var bullets = UbhObjectPool.Instance.GetComponentsInChildren<BulletController>(true);
        Assert.InRange(bullets.Length, 2, 6);
        Assert.All(bullets.Where(b => b.gameObject.activeSelf), b => Assert.True(b.transform.position.y < Height / 2 + 0.2f));
        // The coin is spawned on the side away from the ship, so falling past the bottom, not
        // pickup, is what returns it to the pool.
        var coin = EnemyPrefab(2).GetComponent<EnemyController>().coin.Spawn(Ship.objectPool, new Vector3(Ship.transform.position.x > 0 ? -2 : 2, 0, 0));
        Assert.True(RunUntil(() => !coin.activeSelf, 3));
        Assert.True(coin.transform.position.y < -Height / 2 + 0.5f);
    }

    [Fact]
    public void EnemyHpGrowsEveryTenLevels()
    {
        Classic();
        UI.genEnemy_Left.level = UI.genEnemy_Right.level = 10;
        Assert.True(RunUntil(() => Enemies.Length > 0, 3));
        Assert.Contains("text LevelText Level 11", Do("show"));
        // Ten levels in, each enemy's hp is its maxHp plus a third of it.
        Assert.All(Enemies, e => Assert.Equal(e.maxHp + e.maxHp / 3, e._Hp));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void PathTypesShapeEachSidesWaypoints(int type)
    {
        // Two enemies of id 1 per side follow path 2, and the right spawner's copy of that path is
        // the reference for both sides.
        Classic((1, 2, false, 0.5f, 30, type, 2));
        HoldFire();
        Assert.True(RunUntil(() => Enemies.Length == 4, 3));
        var waypoints = UI.genEnemy_Right.path.listPath[2];
        foreach (var side in new[] { UI.genEnemy_Right, UI.genEnemy_Left })
        {
            bool left = side == UI.genEnemy_Left;
            var spawned = side.GetComponentsInChildren<EnemyController>();
            for (int n = 0; n < 2; n++)
                for (int i = 0; i < waypoints.Length; i++)
                {
                    Vector3 p = waypoints[i];
                    // Worked example for type 5: with Width/2 at 3 and a first waypoint at x 1,
                    // the second enemy's points shift right by (3 - 1) / 2 = 1 on both sides. Type
                    // 1 also lowers each later enemy by 0.2.
                    Vector3 expected = type switch
                    {
                        1 => new Vector3(left ? -p.x : p.x, p.y - 0.2f * n, 0),
                        2 => new Vector3(left ? -p.x : p.x, p.y, 0),
                        3 => new Vector3(p.x, left ? -p.y : p.y, 0),
                        4 => left ? -p : p,
                        5 => new Vector3(p.x + (Width / 2 - waypoints[0].x) / 2 * n, p.y, 0),
                        _ => p,
                    };
                    Assert.Equal(expected, spawned[n].listPath[i]);
                }
        }
    }

    [Fact]
    public void StraightDropsFallFromAboveTheScreenAndLeaveWithNoReward()
    {
        Classic((2, 2, false, 0.5f, 2, 0, -1));
        HoldFire();
        Ship.GetComponent<BoxCollider2D>().enabled = false;
        Assert.True(RunUntil(() => Enemies.Length > 0, 3));
        var drop = Enemies[0].transform;
        // Type 0 with no path drops the enemy straight down from half a unit above the screen. Its
        // x is kept at least 0.5 inside the edges, and it leaves with no coin paid.
        Assert.Equal(Height / 2 + 0.5f, drop.position.y, 1);
        Assert.InRange(drop.position.x, -Width / 2 + 0.5f, Width / 2 - 0.5f);
        float x = drop.position.x;
        Engine.Run(1);
        Assert.Equal(x, drop.position.x);
        Assert.True(drop.position.y < 1);
        Assert.True(RunUntil(() => Enemies.Length == 0, 5));
        Assert.Equal(0, Ship.coin);
    }

    [Fact]
    public void QueueEnemiesFormRowsThenFallInAZigzag()
    {
        Classic((0, 8, true, 0.1f, 1, 2, 12));
        HoldFire();
        Ship.GetComponent<BoxCollider2D>().enabled = false;
        // Eight queued enemies per side make 16, numbered 0 to 15 across both sides.
        Assert.True(RunUntil(() => Enemies.Length == 16, 3));
        Engine.Run(2.2f);
        Assert.Equal(Enumerable.Range(0, 16), Enemies.Select(e => e.index).OrderBy(i => i));
        foreach (var e in Enemies)
        {
            // The grid has four columns, from 0.5 inside the left edge to 0.5 inside the right,
            // and one unit per row below the top. For example, index 6 is column 2, row 1, at y
            // Height/2 - 2.
            Assert.Equal(new Vector3((Width - 1) / 3 * (e.index % 4) + 0.5f - Width / 2, Height / 2 - (e.index / 4 + 1), 0), e.transform.position);
            Assert.Equal(270, e.transform.eulerAngles.z, 1);
        }
        var first = Enemies.First(e => e.index == 0);
        var xs = new List<float>();
        Assert.True(RunUntil(() => { xs.Add(first.transform.position.x); return !first.gameObject.activeSelf; }, 8));
        // Sampling x every frame until the first enemy leaves, a spread over 0.9 shows the zigzag;
        // it ends below the screen with no coin paid.
        Assert.True(xs.Max() - xs.Min() > 0.9f);
        Assert.True(first.transform.position.y < -Height / 2);
        Assert.Equal(0, Ship.coin);
    }
}
