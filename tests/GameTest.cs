using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through example/ as a player would: a fresh start of the program, typed
/// commands, frames, and a look at the screen and the objects.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Console.SetOut(printed);
        Play.Start();
        Engine.Run(1);
    }

    protected static string Do(params string[] commands)
    {
        var output = new StringWriter();
        foreach (var command in commands) Play.Execute(command, output);
        return output.ToString();
    }

    protected static UIManager UI => UIManager.Instance;
    protected static PlaneController Ship => UI.player;
    protected static GameObject EnemyPrefab(int id) => UI.genEnemy_Right.enemy[id];
    protected static EnemyController[] Enemies => UnityEngine.Object.FindObjectsOfType<EnemyController>();

    /// <summary>Runs frames until the condition holds, for at most that many seconds.</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Engine.FrameTime && !condition(); i++) Engine.Frame();
        return condition();
    }

    /// <summary>Replaces both spawners' levels (a test's shortened data), right first, then left.</summary>
    protected static void Levels(params (int id, int count, bool queue, float delay, float speed, int type, int path)[] levels)
    {
        foreach (var data in new DataEnemy[] { UI.genEnemy_Right.data, UI.genEnemy_Left.data })
        {
            data.idEnemy.Clear(); data.count.Clear(); data.isQueue.Clear(); data.timeDelay.Clear();
            data.speedMove.Clear(); data.typePath.Clear(); data.path.Clear();
            foreach (var l in levels)
            {
                data.idEnemy.Add(l.id); data.count.Add(l.count); data.isQueue.Add(l.queue); data.timeDelay.Add(l.delay);
                data.speedMove.Add(l.speed); data.typePath.Add(l.type); data.path.Add(l.path);
            }
        }
    }

    /// <summary>Starts Classic with these levels in place of the data's.</summary>
    protected static void Classic(params (int, int, bool, float, float, int, int)[] levels)
    {
        Do("click Classic");
        if (levels.Length > 0) Levels(levels);
    }

    /// <summary>Turns the ship's guns off, so that no bullet of its own decides a test.</summary>
    protected static void HoldFire()
    {
        foreach (var gun in Ship.LvPlayers) gun.SetActive(false);
    }

    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
}
