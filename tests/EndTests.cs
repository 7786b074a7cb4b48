/*
 * Plays games to their end through typed commands. It checks the game-over and win screens, the
 * best score kept per mode in PlayerPrefs, and what a killed enemy leaves behind. Deaths are
 * forced with OnHit(100), and a short wait followed by Cancel leads to the game-over screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Game over, win, best scores, and the drops of a dying enemy.</summary>
public class EndTests : GameTest
{
    [Fact]
    public void GameOverShowsScoreAndLevelSavesTheBestAndClearsTheField()
    {
        PlayerPrefs.SetInt("ScoreClassic", 40);
        Classic();
        // Setting both spawners to level 1 makes the next wave level 2, which is the level the
        // game-over screen then reports.
        UI.genEnemy_Left.level = UI.genEnemy_Right.level = 1;
        Assert.True(RunUntil(() => Enemies.Length > 0, 3));
        Ship.AddCoin(50);
        Ship.OnHit(100);
        Do("wait 0.1", "click Cancel");
        var screen = Do("show");
        Assert.Contains("text GameOverScore 50", screen);
        Assert.Contains("text GameOverLevel 2", screen);
        Assert.Equal(50, PlayerPrefs.GetInt("ScoreClassic"));
        Assert.Empty(Enemies);
        Assert.False(UI.genEnemy_Left.gameObject.activeSelf || UI.genEnemy_Right.gameObject.activeSelf);

        // Continue keeps the 50 coins and resumes at level 2; Restart below drops the coins to 0
        // and returns to level 1.
        Do("click Continue");
        Assert.Equal(50, Ship.coin);
        Do("wait 2");
        Assert.Contains("text LevelText Level 2", Do("show"));
        Assert.NotEmpty(Enemies);

        Ship.OnHit(100);
        Do("wait 0.1", "click Cancel", "click Restart", "wait 2");
        Assert.Contains("text LevelText Level 1", Do("show"));
        Assert.Equal(0, Ship.coin);
    }

    [Fact]
    public void BestScoresAreKeptPerModeAndOnlyBeatenByAHigherScore()
    {
        PlayerPrefs.SetInt("ScoreClassic", 50);
        PlayerPrefs.SetInt("ScoreFreeStyle", 50);
        Classic();
        Engine.Run(0.1f);
        Ship.AddCoin(50);
        Ship.OnHit(100);
        Do("wait 0.1", "click Cancel");
        // A score that only equals the stored 50 leaves it at 50.
        Assert.Equal(50, PlayerPrefs.GetInt("ScoreClassic"));

        Do("click Home", "click Freestyle", "wait 0.1");
        Assert.False(Manager.Instance.isEndGame);
        Ship.AddCoin(70);
        Ship.OnHit(100);
        Do("wait 0.1", "click Cancel");
        // Freestyle's game-over screen has no level line, and its best is stored under its own
        // key, leaving Classic's untouched.
        Assert.DoesNotContain("GameOverLevel", Do("show"));
        Assert.Equal(70, PlayerPrefs.GetInt("ScoreFreeStyle"));
        Assert.Equal(50, PlayerPrefs.GetInt("ScoreClassic"));
    }

    [Fact]
    public void WinShowsTheScoreAfterTheLastLevelAndSavesTheBest()
    {
        Classic((2, 1, false, 0.2f, 1, 0, -1));
        // With the ship's collider off nothing can hit it, so the single short level ends in a win
        // within ten seconds.
        Ship.GetComponent<BoxCollider2D>().enabled = false;
        Ship.AddCoin(70);
        Assert.True(RunUntil(() => UI.winPanel.activeSelf, 10));
        var screen = Do("show");
        Assert.Contains("text WinScore 70", screen);
        Assert.DoesNotContain("ship", screen);
        Assert.Equal(70, PlayerPrefs.GetInt("ScoreClassic"));
        Do("click Restart", "wait 2");
        Assert.Contains("text LevelText Level 1", Do("show"));
    }

    [Fact]
    public void DyingEnemiesDropTheirCoinsAndNowAndThenAnItem()
    {
        Classic();
        Engine.Run(0.1f);
        var prefab = UI.genEnemy_Right.enemy[0];
        int items = 0, coins = 0;
        // Each of the 200 enemies is killed at once and its drops are removed before the next, so
        // every count sees only one enemy's drops; id 0 marks a coin.
        for (int i = 0; i < 200; i++)
        {
            var enemy = prefab.Spawn(UI.genEnemy_Right.transform, new Vector3(0, 2, 0)).GetComponent<EnemyController>();
            enemy.HitEnemy(100);
            var drops = GameObject.FindGameObjectsWithTag("Item").Select(g => g.GetComponent<Item>()).ToArray();
            coins += drops.Count(d => d.id == 0);
            items += drops.Count(d => d.id != 0);
            foreach (var d in drops) d.DestroyItem();
        }
        Assert.Equal(200 * prefab.GetComponent<EnemyController>().countCoin, coins);
        // With the random seed fixed at start, 6 to 30 items from 200 kills accepts a drop rate
        // between 3 and 15 percent.
        Assert.InRange(items, 6, 30);
        Assert.Equal(200 * prefab.GetComponent<EnemyController>().point, Ship.coin);
    }
}
