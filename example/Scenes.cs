// The build's two scenes, built in code the way the editor's scene files and prefabs hold them:
// objects, components, tags, inspector values and the buttons' persistent listeners.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    // --- small builders -------------------------------------------------------------------------
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) g.tag = tag;
        if (!active) g.SetActive(false);
        return g;
    }
    /// <summary>
    /// Each component gets its own new object named after it, under parent.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component => Go(name, parent, active: active).AddComponent<T>();
    static Sprite Spr(string name) { var s = new Sprite(); s.name = name; return s; }
    /// <summary>
    /// Sprites("Coin", 3) gives the sprites Coin0, Coin1 and Coin2.
    /// </summary>
    static Sprite[] Sprites(string name, int n) { var a = new Sprite[n]; for (int i = 0; i < n; i++) a[i] = Spr(name + i); return a; }
    /// <summary>
    /// A square trigger whose side is size world units.
    /// </summary>
    static void Box(GameObject g, float size) { var c = g.AddComponent<BoxCollider2D>(); c.size = new Vector2(size, size); c.isTrigger = true; }
    static Text Txt(string name, Transform parent, string text = "") { var t = Add<Text>(name, parent); t.text = text; return t; }
    static Image Img(string name, Transform parent, bool active = true) => Add<Image>(name, parent, active);
    /// <summary>
    /// A null onClick adds no listener, which is how the Video and Cancel buttons are made.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        var b = Add<Button>(name, parent, active);
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }
    /// <summary>
    /// The angle is in degrees and the interval in seconds between bullets.
    /// </summary>
    static UbhShotCtrl Shot(GameObject g, GameObject bullet, float angle, float speed, float interval)
    {
        var s = g.AddComponent<UbhShotCtrl>();
        s.bulletPrefab = bullet; s.angle = angle; s.speed = speed; s.interval = interval;
        return s;
    }

    // --- scene 0: loading -----------------------------------------------------------------------
    public static void Loading()
    {
        // The camera sits at z -10, in front of the z 0 plane where every object is placed.
        Go("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Go("EventSystem").AddComponent<EventSystem>();
        var canvas = Go("Canvas").transform;
        Add<ManagerLoading>("Loading", canvas).loadingImg = Img("LoadingBar", canvas);
    }

    // --- scene 1: the game ----------------------------------------------------------------------
    public static void Game()
    {
        var cam = Go("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        // An orthographic size of 5 shows 10 units of height, y -5 to 5. The ship at -3.5 is near
        // the bottom, and the spawners at y 6 sit just above the top edge.
        cam.orthographicSize = 5;
        Go("EventSystem").AddComponent<EventSystem>();
        Go("Manager").AddComponent<Manager>();
        Go("GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();
        Go("UbhObjectPool").AddComponent<UbhObjectPool>();
        // The ship gets this transform as its objectPool.
        var pool = Go("ObjectPool", tag: "ObjectPool").transform;
        Go("Edges").AddComponent<CreateEdge>();
        Go("Background").AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);

        // Prefabs: kept under an inactive holder so they never wake by themselves.
        var P = Go("Prefabs", active: false).transform;
        // The bullet's name and its tag are the same string, PlayerBullet or EnemyBullet.
        GameObject Bullet(string tag)
        {
            var b = Go(tag, P, tag: tag);
            b.AddComponent<BulletController>()._Power = 1;
            b.AddComponent<Rigidbody2D>();
            Box(b, 0.2f);
            return b;
        }
        var playerBullet = Bullet("PlayerBullet");
        var enemyBullet = Bullet("EnemyBullet");
        // Explosion, HitEffect and BoomExplosion share this setup: an ExplosionBullet and a
        // half-second particle system.
        GameObject Effect(string name)
        {
            var e = Go(name, P);
            e.AddComponent<ExplosionBullet>();
            e.AddComponent<ParticleSystem>().duration = 0.5f;
            return e;
        }
        var explosion = Effect("Explosion");
        var hit = Effect("HitEffect");
        var boom = Effect("BoomExplosion");
        var bossExplosion = Go("BossExplosion", P);
        bossExplosion.AddComponent<ExplosionBoss>();
        // The boss explosion's animator gets a clip length of 1 and the event name
        // DestroyParentObject.
        var clip = bossExplosion.AddComponent<Animator>();
        clip.clipLength = 1;
        clip.clipEvent = "DestroyParentObject";

        // layerPlayer 1 << 8 is the mask of layer 8, the layer the ship is put on further down.
        // The ids run Coin 0, ItemHP 1, ItemShield 2, ItemUpLv 3, BigCoin 4, then 5 to 9 in list
        // order.
        GameObject ItemPrefab(string name, int id)
        {
            var g = Go(name, P, tag: "Item");
            var it = g.AddComponent<Item>();
            it.id = id;
            it.layerPlayer = 1 << 8;
            g.AddComponent<SpriteRenderer>().sprite = Spr(name);
            g.AddComponent<Rigidbody2D>();
            Box(g, 0.5f);
            return g;
        }
        var coin = ItemPrefab("Coin", 0);
        coin.GetComponent<Item>().coin = Sprites("Coin", 3);
        var bigCoin = ItemPrefab("BigCoin", 4);
        var items = new List<GameObject>
        {
            ItemPrefab("ItemHP", 1), ItemPrefab("ItemShield", 2), ItemPrefab("ItemUpLv", 3), ItemPrefab("ItemAim", 5),
            ItemPrefab("ItemSpread", 6), ItemPrefab("ItemBoom", 7), ItemPrefab("ItemLaser", 8), ItemPrefab("ItemMagnet", 9),
        };

        GameObject Enemy(string name, TypePath type, bool shoots)
        {
            var g = Go(name, P, tag: "Enemy");
            var e = g.AddComponent<EnemyController>();
            // Every enemy made here has 3 hp and is worth 10 points. Path enemies carry 2 coins;
            // line enemies carry 1.
            e.typePath = type; e.canMove = true; e.maxHp = 3; e.point = 10; e.countCoin = type == TypePath.path ? 2 : 1;
            // Six numbered sprites per enemy, for example EnemyA0 to EnemyA5.
            e.spriteEnemy = Sprites(name, 6); e.coin = coin; e.explosion = explosion; e.explosionBulletPlayer = hit;
            // Each enemy gets its own copy of the item list, so changing one enemy's list leaves
            // the others alone.
            e.Item = new List<GameObject>(items);
            Add<SpriteRenderer>("Sprite", g.transform);
            Add<ParticleSystem>("Trail", g.transform);
            Box(g, 0.8f);
            if (shoots) Shot(g, enemyBullet, 270, 3, 2);
            return g;
        }
        // A boss is tagged with its own name, for example Boss1, and drops 5 coins, the big coin
        // as its item and the boss explosion.
        GameObject Boss(string name, bool isMove, float hp, int point)
        {
            var g = Go(name, P, tag: name);
            var b = g.AddComponent<BossController>();
            b.isMove = isMove; b.speedMove = 8; b.maxHp = hp; b.point = point; b.countCoin = 5;
            b.item = bigCoin; b.coin = coin; b.explosion = bossExplosion;
            return g;
        }
        // A part is a child of its boss at offset (x, y), tagged Enemy, with a one-unit trigger. A
        // part that shoots fires down every 1.5 s.
        GameObject Part(GameObject boss, float x, float y, TypePath type, bool shoots)
        {
            var g = Go("Part", boss.transform, x, y, "Enemy");
            var e = g.AddComponent<EnemyController>();
            e.isChildOfBoss = true; e.typePath = type; e.explosionBulletPlayer = hit;
            Box(g, 1);
            if (shoots) Shot(g, enemyBullet, 270, 3, 1.5f);
            return g;
        }
        // Boss1 moves, has 30 hp and is worth 100 points. Only its left part shoots.
        var boss1 = Boss("Boss1", true, 30, 100);
        Part(boss1, -0.6f, 0, TypePath.none, true);
        Part(boss1, 0.6f, 0, TypePath.none, false);
        // Boss2 keeps still, has 40 hp and is worth 150 points. Its three parts use the path type,
        // and the raised centre part is the only one that shoots.
        var boss2 = Boss("Boss2", false, 40, 150);
        Part(boss2, -1, 0, TypePath.path, false);
        var core = Part(boss2, 0, 0.5f, TypePath.path, true);
        Part(boss2, 1, 0, TypePath.path, false);
        core.AddComponent<Electric>().explosionBulletPlayer = hit;
        // Index order in this array is EnemyA, EnemyB, EnemyDrop, Boss1, Boss2; it is the same
        // array for both spawners.
        var enemies = new[] { Enemy("EnemyA", TypePath.path, true), Enemy("EnemyB", TypePath.path, true), Enemy("EnemyDrop", TypePath.line, false), boss1, boss2 };
        var drops = new GameObject[4];
        // Character arithmetic names the four drops: 'A' + 1 is 'B', so the names run DropA to
        // DropD.
        for (int i = 0; i < 4; i++) drops[i] = Enemy("Drop" + (char)('A' + i), TypePath.line, false);

        // The two spawners under one root, with the shared Path; they wake when a game starts.
        var root = Go("Enemies");
        var path = root.AddComponent<Path>();
        // Each spawner starts inactive at y 6 with its data component of type TData on the same
        // object. Left gets Id 0 at x -1; right gets Id 1 at x 1.
        GenEnemy Spawner<TData>(string name, float x, int id) where TData : DataEnemy
        {
            var g = Go(name, root.transform, x, 6, active: false);
            var s = g.AddComponent<GenEnemy>();
            s.data = g.AddComponent<TData>(); s.Id = id; s.path = path; s.enemy = enemies; s.enemyFreestyle = drops;
            return s;
        }
        var left = Spawner<DataEnemy_Left>("GenEnemyLeft", -1, 0);
        var right = Spawner<DataEnemy_Right>("GenEnemyRight", 1, 1);
        // Only the right spawner is tagged GenEnemy, and it is also the object the boss health bar
        // is given below.
        right.gameObject.tag = "GenEnemy";

        // The Canvas and its panels; UIManager's fields are set as they are filled.
        var canvas = Go("Canvas");
        var ui = canvas.AddComponent<UIManager>();
        var C = canvas.transform;
        ui.bgLevel = Img("BgLevel", C, false).gameObject;

        // The main panel is the only panel active when the scene opens, so at first only its
        // buttons can be clicked.
        ui.mainPanel = Go("MainPanel", C);
        var m = ui.mainPanel.transform;
        Btn("Classic", m, ui.PressedButtonClassic);
        Btn("Freestyle", m, ui.PressedButtonFreestyle);
        Btn("HighScore", m, ui.PressedButtonHighScore);
        Btn("Setting", m, ui.PressedButtonSetting);
        Btn("Rate", m, ui.PressButtonRate);

        ui.highScorePanel = Go("HighScorePanel", C, active: false);
        var h = ui.highScorePanel.transform;
        ui.scoreClassic = Txt("ScoreClassic", h);
        ui.scoreFreeStyle = Txt("ScoreFreeStyle", h);
        Btn("Back", h, ui.PressedButtonBack);

        ui.optionPanel = Go("OptionPanel", C, active: false);
        var o = ui.optionPanel.transform;
        Btn("Touch", o, ui.PressedTouchButtonOptionPanel);
        ui.touchMoveOptionPanel = Img("OptionTouchMark", o).gameObject;
        Btn("Direct", o, ui.PressedDirectButtonOptionPanel);
        ui.directMoveOptionPanel = Img("OptionDirectMark", o).gameObject;
        // The Sound button's object also carries the Image stored in ui.sound. The pause panel
        // repeats this for sound1.
        ui.sound = Btn("Sound", o, ui.PressedButtonSound).gameObject.AddComponent<Image>();
        ui.audioSlider = Add<Slider>("Audio", o);
        // The slider's new value is dropped, because ChangeAudioSlider takes no argument.
        ui.audioSlider.onValueChanged.AddListener(v => ui.ChangeAudioSlider());
        Btn("Back", o, ui.PressedButtonBack);

        ui.playPanel = Go("PlayPanel", C, active: false);
        var p = ui.playPanel.transform;
        // The score starts at "0" and the level at "01".
        ui.scoreText = Txt("Score", p, "0");
        ui.levelTextPlayPanel = Txt("Level", p, "01");
        Btn("Pause", p, ui.OnPauseGame);
        ui.healthObj = Go("Health", p);
        ui.healthBar = Img("HealthBar", ui.healthObj.transform);
        ui.countDownItemObj = Go("CountDownItem", p, active: false);
        ui.countDownItem = Img("CountDownItemBar", ui.countDownItemObj.transform);
        ui.countDownAim = Img("CountDownAim", p, false);
        ui.countDownSpread = Img("CountDownSpread", p, false);
        ui.countDownLaser = Img("CountDownLaser", p, false);
        ui.countDownShield = Img("CountDownShield", p, false);
        ui.countDownMagnet = Img("CountDownMagnet", p, false);
        ui.completeLevel = Go("LevelBanner", p);
        ui.completeLevel.AddComponent<Animator>();
        ui.levelText = Txt("LevelText", ui.completeLevel.transform);
        // The banner is active, but its level text starts hidden.
        ui.levelText.gameObject.SetActive(false);
        var boomHolder = Go("BoomHolder", p);
        boomHolder.AddComponent<AudioSource>();
        var bossBar = Go("BossHealthBar", p);
        Img("BossHealth", bossBar.transform).gameObject.AddComponent<HealthEnemy>().genEnemy = right.gameObject;

        ui.pausePanel = Go("PausePanel", C, active: false);
        var q = ui.pausePanel.transform;
        Btn("Resume", q, ui.OnResumeGame);
        Btn("Restart", q, ui.RestartBtnPausePanel);
        Btn("Home", q, ui.PressedButtonHomePausePanel);
        Btn("Touch", q, ui.PressedTouchButton);
        ui.touchMove = Img("PauseTouchMark", q).gameObject;
        Btn("Direct", q, ui.PressedDirectButton);
        ui.directMove = Img("PauseDirectMark", q).gameObject;
        ui.sound1 = Btn("Sound", q, ui.PressedButtonSound).gameObject.AddComponent<Image>();

        ui.gameOverPanel = Go("GameOverPanel", C, active: false);
        var gp = ui.gameOverPanel.transform;
        ui.scoreTextGameOverPanel = Txt("GameOverScore", gp);
        // LevelObj is itself a Text reading "Level", with the game-over level number as its child.
        ui.LevelObj = Txt("LevelObj", gp, "Level");
        ui.levelTextGameOverPanel = Txt("GameOverLevel", ui.LevelObj.transform);
        Btn("Restart", gp, ui.RestartBtnGameOverPanel);
        Btn("Continue", gp, ui.OnContinueGame);
        // Home on the game-over and win panels uses PressedButtonBack, while the pause panel's
        // Home has its own handler.
        Btn("Home", gp, ui.PressedButtonBack);

        ui.winPanel = Go("WinPanel", C, active: false);
        var w = ui.winPanel.transform;
        ui.scoreTextWinPanel = Txt("WinScore", w);
        // The win panel's Restart shares the game-over panel's handler.
        Btn("Restart", w, ui.RestartBtnGameOverPanel);
        Btn("Home", w, ui.PressedButtonBack);

        // The continue panel starts inactive. Its Video and Cancel buttons get no listener here.
        var more = Add<UIMoreLive>("ContinuePanel", C, false);
        more.btnVideo = Btn("Video", more.transform, null);
        more.btnCancel = Btn("Cancel", more.transform, null);
        ui.uIMoreLive = more.gameObject;
        ui.activeSound = Spr("SoundOn");
        ui.deactiveSound = Spr("SoundOff");
        ui.genEnemy_Left = left;
        ui.genEnemy_Right = right;

        // The ship: guns per level, spread gun, laser, shield, boom button; it wakes on a start.
        var ship = Go("Ship", null, 0, -3.5f, "Player", false);
        // Layer 8 is the layer that the items' layerPlayer mask selects.
        ship.layer = 8;
        var pc = ship.AddComponent<PlaneController>();
        ui.player = pc;
        // The chained assignment sets both HPmax and preHP to 10. preHP is the hp that the show
        // command prints.
        pc.HPmax = pc.preHP = 10; pc.speedMove = 10; pc.distanceToHand = 0.5f;
        pc.anim = ship.AddComponent<Animator>();
        // The first angle fires from the inactive holder itself. Each later gun sits alternately
        // at x -0.2 and 0.2. For Lv3 that puts 80 and 70 at -0.2, and 100 and 110 at 0.2.
        GameObject Guns(string name, params float[] angles)
        {
            var gun = Go(name, ship.transform, active: false);
            Shot(gun, playerBullet, angles[0], 10, 0.25f);
            for (int i = 1; i < angles.Length; i++) Shot(Go("Gun", gun.transform, i % 2 == 1 ? -0.2f : 0.2f), playerBullet, angles[i], 10, 0.25f);
            return gun;
        }
        // Level indexes 0 to 2 hold 1, 3 and 5 guns. All of them fire every 0.25 s at speed 10.
        pc.LvPlayers = new[] { Guns("Lv1", 90), Guns("Lv2", 90, 90, 90), Guns("Lv3", 90, 80, 100, 70, 110) };
        pc._ExplosionPrefab = explosion;
        pc._ExplosionBoom = boom;
        pc.bulletSpread = Go("SpreadGun", ship.transform, active: false);
        // The spread gun fires straight up every 0.1 s at speed 12.
        Shot(pc.bulletSpread, playerBullet, 90, 12, 0.1f);
        pc.laser = Add<LaserBeam>("Laser", ship.transform, false).gameObject;
        // The Boom button starts hidden under BoomHolder and calls ActiveBoom.
        pc.boomItem = Btn("Boom", boomHolder.transform, pc.ActiveBoom, false).gameObject;
        pc.objectPool = pool;
        // PointBornPlayer is a root object at the ship's start, so it stays put as the ship moves.
        pc.pointBornPlayer = Go("PointBornPlayer", null, 0, -3.5f).transform;
        pc.shield = Go("Shield", ship.transform, active: false);
        pc.timeItemActive = 8; pc.AimtimeItemActive = 6; pc.SpreadtimeItemActive = 6;
        pc.LasertimeItemActive = 5; pc.ShieldtimeItemActive = 6; pc.MagnettimeItemActive = 8;
        ship.AddComponent<ShakeCamera>();
        Box(ship, 0.8f);
        // A kinematic body moves only by code and is not pushed by forces or gravity.
        ship.AddComponent<Rigidbody2D>().isKinematic = true;
    }
}
