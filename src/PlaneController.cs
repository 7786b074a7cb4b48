/*
 * Runs the player plane, which moves with pointer input, takes damage from enemy bullets and
 * enemies, and switches weapons and shield as power-ups arrive and expire. Every frame, Update
 * ticks up to six power-up timers, each made of a flag, a start time and a duration. Each timer
 * feeds the UI its remaining fraction and calls the matching reset when it expires. While the game
 * runs, Update then moves the plane according to the "Move" preference. Damage goes through OnHit,
 * which calls Die at zero health to open the continue panel. OnStart and OnMoreLive restore a
 * playable state, and SetShoot turns on the gun sets matching the current level.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlaneController : MonoBehaviour
{
    public bool isShield;
    public bool isAim;

    public            float         HPmax;
    public            float         preHP;
    public            int           coin;
    public            int           speedMove;
    public            float         distanceToHand;
    public            Animator      anim;
    /// <summary>
    /// Set in Awake, so the last plane to wake is the one other scripts reach.
    /// </summary>
    public static     PlaneController Instance { get; private set; }
    /// <summary>
    /// Starts false, so the plane ignores input until OnStart or OnMoreLive runs.
    /// </summary>
    private           bool          canController;
    private           bool          isClick;
    /// <summary>
    /// Pointer world position when a drag began. Touch mode uses it together with tPos2.
    /// </summary>
    private           Vector2       tPos1;
    private           Vector2       tPos2;
    /// <summary>
    /// Gun level. It stays 0 until OnStart sets it to 1, and AddUpLvItem caps it at 3.
    /// </summary>
    private           int           lv;
    /// <summary>
    /// Plane position at the start of a drag. Finger movement during the drag is added to it.
    /// </summary>
    private           Vector3       playerPosBeforeClicked;
    private           GameObject    genEnemy;
    public            GameObject[]  LvPlayers;
    public            GameObject    _ExplosionPrefab;
    public            GameObject    _ExplosionBoom;
    public            GameObject    bulletSpread;
    public            GameObject    laser;
    public            GameObject    boomItem;
    public            Transform     objectPool;
    public            Transform     pointBornPlayer;
    public            GameObject    shield;
    
    /// <summary>
    /// Timer for the general item. While the flag is set, Update compares Time.time - startTime
    /// against timeItemActive. The five groups below work the same way.
    /// </summary>
    public bool isCountDown;
    public float startTime;
    public float timeItemActive;

    public bool isAimCountDown;
    public float AimstartTime;
    public float AimtimeItemActive;

    public bool isSpreadCountDown;
    public float SpreadstartTime;
    public float SpreadtimeItemActive;

    public bool isLaserCountDown;
    public float LaserstartTime;
    public float LasertimeItemActive;

    public bool isShieldCountDown;
    public float ShieldstartTime;
    public float ShieldtimeItemActive;

    public bool isMagnetCountDown;
    public float MagnetstartTime;
    public float MagnettimeItemActive;

    /// <summary>
    /// Measured in Start. width is the world x distance across Screen.width pixels, and height is
    /// the world x distance across Screen.height pixels. The movement clamps use plus or minus half
    /// of each, less a margin.
    /// </summary>
    private float height;
    private float width;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        height   = Camera.main.ScreenToWorldPoint(new Vector3(Screen.height, 0, 0)).x - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        width    = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        // Found once by tag. Bullet damage and ActiveBoom read through it, so an object tagged
        // "GenEnemy" must exist.
        genEnemy = GameObject.FindGameObjectWithTag("GenEnemy");
    }

    private void Update()
    {
        if (isCountDown)
        {
            // The remaining fraction falls from 1 to 0. For example, a 10 s item that is 4 s in
            // shows 0.6.
            UIManager.Instance.ActiveCountDownItem(1 - (Time.time - startTime) / timeItemActive);
            if (Time.time - startTime >= timeItemActive)
            {
                isCountDown = false;
                // Expiry of the general item clears shield, aim, spread and laser together, not
                // just one effect.
                Reset();
            }
        }
        if (isAimCountDown)
        {
            UIManager.Instance.ActiveCountDownAim(1 - (Time.time - AimstartTime) / AimtimeItemActive);
            if (Time.time - AimstartTime >= AimtimeItemActive)
            {
                isAimCountDown = false;
                ResetAim();
            }
        }
        if (isSpreadCountDown)
        {
            UIManager.Instance.ActiveCountDownSpread(1 - (Time.time - SpreadstartTime) / SpreadtimeItemActive);
            if (Time.time - SpreadstartTime >= SpreadtimeItemActive)
            {
                isSpreadCountDown = false;
                ResetSpread();
            }
        }
        if (isLaserCountDown)
        {
            UIManager.Instance.ActiveCountDownLaser(1 - (Time.time - LaserstartTime) / LasertimeItemActive);
            if (Time.time - LaserstartTime >= LasertimeItemActive)
            {
                isLaserCountDown = false;
                ResetLaser();
            }
        }
        if (isShieldCountDown)
        {
            UIManager.Instance.ActiveCountDownShield(1 - (Time.time - ShieldstartTime) / ShieldtimeItemActive);
            if (Time.time - ShieldstartTime >= ShieldtimeItemActive)
            {
                isShieldCountDown = false;
                ResetShield();
            }
        }
        if (isMagnetCountDown)
        {
            UIManager.Instance.ActiveCountDownMagnet(1 - (Time.time - MagnetstartTime) / MagnettimeItemActive);
            if (Time.time - MagnetstartTime >= MagnettimeItemActive)
            {
                isMagnetCountDown = false;
                ResetMagnet();
            }
        }
        // Movement and the score refresh stop once the game has ended.
        if (!Manager.Instance.isEndGame)
        {
            // A missing "Move" key reads as 0, which is direct mode. Any value other than 0 or 1
            // leaves the plane still.
            switch (PlayerPrefs.GetInt("Move"))
            {
                case 0:
                    MoveOnModeDirect();
                    break;
                case 1:
                    MoveOnModeTouch();
                    break;
            }

            UIManager.Instance.SetScorePlayPanel();
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("EnemyBullet"))
        {
            // Bullet damage is the bullet's power plus the spawner level divided by 15. The bullet
            // goes back to the pool instead of being destroyed.
            OnHit(collision.gameObject.GetComponent<BulletController>()._Power + genEnemy.GetComponent<GenEnemy>().level/15);
            UbhObjectPool.Instance.ReleaseGameObject(collision.gameObject, false);
        }
        if (collision.tag.Equals("Enemy"))
        {
            // Ramming costs the player _Hp / 10 + 1 (an enemy with 20 gives 3) and deals 10 to the
            // enemy.
            OnHit(collision.GetComponent<EnemyController>()._Hp / 10 + 1);
            collision.gameObject.GetComponent<EnemyController>().HitEnemy(10);
        }
        // Runs for every trigger, whatever its tag.
        UIManager.Instance.SetHealthBarPlayPanel();
    }

    private void MoveOnModeDirect()
    {
        // Skips frames where a UI element is selected, so tapping controls does not steer the
        // plane.
        if (EventSystem.current.currentSelectedGameObject == null && Input.GetMouseButton(0) && canController)
        {
            Vector2 pos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            // Clamps the pointer target to 0.25 units from each side, 0.5 from the bottom and 2
            // from the top.
            if (pos.x < -width / 2 + 0.25f)
            {
                pos.x = -width / 2 + 0.25f;
            }
            if (pos.x > width/2 - 0.25f)
            {
                pos.x = width / 2 - 0.25f;
            }

            if (pos.y < - height / 2 + 0.5f)
            {
                pos.y = -height / 2 + 0.5f;
            }
            if (pos.y > height / 2 - 2)
            {
                pos.y = height / 2 - 2;
            }
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The plane moves only when a 3D physics ray from the pointer hits a collider, so a 3D
            // collider must lie under the touch area.
            if (Physics.Raycast(ray, out var hit) && hit.collider != null)
            {
                // Eases toward a point distanceToHand above the finger. The offset is added after
                // clamping, so the target can sit above the top limit by that amount.
                transform.position = Vector2.Lerp(transform.position, pos + new Vector2(0, distanceToHand), speedMove * Time.deltaTime);
            }
        }
    }

    private void MoveOnModeTouch()
    {
        if (Input.GetMouseButton(0) && canController)
        {
            if (EventSystem.current.currentSelectedGameObject == null)
            {
                // The first held frame records where the press started and where the plane was.
                if (!isClick)
                {
                    tPos1 = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    playerPosBeforeClicked = transform.position;
                    isClick = true;
                }
                else
                {
                    tPos2 = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    // The plane keeps its offset from the finger. For example, with the plane at
                    // (0, -3), the press at (1, 1) and the finger now at (2, 0.5), the result is
                    // (1, -3.5), which is then clamped.
                    Vector3 pos = new Vector3(playerPosBeforeClicked.x - tPos1.x + tPos2.x, playerPosBeforeClicked.y - tPos1.y + tPos2.y, playerPosBeforeClicked.z);
                    // Touch mode uses wider margins: 0.5 at the sides, 1.25 at the bottom and 1 at
                    // the top.
                    if (pos.x < -width / 2 + 0.5f)
                    {
                        pos.x = -width / 2 + 0.5f;
                    }
                    if (pos.x > width / 2 - 0.5f)
                    {
                        pos.x = width / 2 - 0.5f;
                    }

                    if (pos.y < -height / 2 + 1.25f)
                    {
                        pos.y = -height / 2 + 1.25f;
                    }
                    if (pos.y > height / 2 - 1)
                    {
                        pos.y = height / 2 - 1;
                    }
                    transform.position = pos;
                }
            }
        }
        else
        {
            // Releasing ends the drag, so the next press starts a new one. Frames with a selected
            // UI element neither move the plane nor end the drag.
            isClick = false;
        }
    }

    public void AddHP()
    {
        // Refills health to the maximum rather than adding a fixed amount.
        preHP = HPmax;
        UIManager.Instance.SetHealthBarPlayPanel();
    }

    public void AddShield()
    {
        isShield = true;
        SetShield();
    }

    public void AddUpLvItem()
    {
        // Levels beyond 3 are discarded. SetShoot then shows the gun set for the new level.
        lv++;
        if (lv > 3)
        {
            lv = 3;
        }
        SetShoot();
    }

    public void AddCoin(int money)
    {
        coin += money;
    }

    public void AddAimItem()
    {
        // Only raises the flag. ResetAim, Reset, OnStart and OnMoreLive clear it.
        isAim = true;
    }

    public void AddSpreadBulletItem()
    {
        // Hides every gun set except objects tagged "Particles", so only the spread shooter fires
        // until ResetSpread or Reset calls SetShoot again.
        foreach (var setPlane in LvPlayers)
        {
            if (!setPlane.tag.Equals("Particles"))
                setPlane.SetActive(false);
        }

        bulletSpread.SetActive(true);
        bulletSpread.GetComponent<UbhShotCtrl>().StartShotRoutine();

    }

    public void AddBoom()
    {
        boomItem.SetActive(true);
    }

    public void AddLaser()
    {
        // Hides the gun sets the same way the spread item does. ResetLaser or Reset brings the
        // level guns back.
        foreach (var setPlane in LvPlayers)
        {
            if (!setPlane.tag.Equals("Particles"))
                setPlane.SetActive(false);
        }
        laser.SetActive(true);
    }

    public void ActiveBoom()
    {
        // Spawns the blast at the pool's position and plays the first AudioSource found on
        // boomItem or its parents. It then hits every active enemy under the spawner for 10.
        ObjectPoolExtensions.Spawn(_ExplosionBoom, objectPool, objectPool.position);
        boomItem.GetComponentInParent<AudioSource>().Play();
        boomItem.SetActive(false);
        EnemyController[] enemys = genEnemy.GetComponentsInChildren<EnemyController>();
        foreach (var enemy in enemys)
        {
            enemy.HitEnemy(10);
        }
    }

    public void SetShoot()
    {
        foreach (var setPlane in LvPlayers)
        {
            // Matches the level by the digit in each object's name. At level 1, every entry whose
            // name contains "1" turns on and all others turn off, including objects tagged
            // "Particles".
            if (setPlane.name.Contains("" + lv))
            {
                setPlane.SetActive(true);
                foreach (var shot in setPlane.GetComponentsInChildren<UbhShotCtrl>())
                {
                    shot.StartShotRoutine();
                }
            }
            else
            {
                setPlane.SetActive(false);
            }
        }
    }

    public void SetShield()
    {
        if (isShield)
        {
            shield.SetActive(true);
        }
        else
        {
            shield.SetActive(false);
        }
    }


    public void OnHit(float power)
    {
        // A shield blocks all damage, and also skips the animation and camera shake.
        if (!isShield)
        {
            anim.SetTrigger("isDamage");
            gameObject.GetComponent<ShakeCamera>().Shake(0.1f, 0.1f);
            preHP -= power;
            // Die disables this object, so Update stops until OnStart or OnMoreLive reactivates
            // it.
            if (preHP <= 0)
            {
                Die();
                Manager.Instance.isEndGame = true;
            }
        }
    }

    public void Die()
    {
        Instantiate(_ExplosionPrefab, transform.position, Quaternion.identity);
        // Opening the continue panel runs its OnEnable, which decides whether the panel stays open
        // or ends the game.
        UIManager.Instance.uIMoreLive.SetActive(true);
        gameObject.SetActive(false);
    }

    public void ShowContinue()
    {
        UIManager.Instance.uIMoreLive.SetActive(true);
    }

    public void OnMoreLive()
    {
        // Continuing keeps the gun level and coins. Only OnStart resets the level to 1.
        gameObject.SetActive(true);
        anim.SetTrigger("reset");
        transform.position = pointBornPlayer.position;
        // Reads "Mode". A value of 0 gives 10 health. Any other value gives 1, so one hit of power
        // 1 or more ends the run.
        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            HPmax = 10;
        }
        else
        {
            HPmax = 1;
        }
        preHP        = HPmax;
        isAim = false;
        canController = true;
        isShield = false;
        SetShoot();
        SetShield();
        boomItem.SetActive(false);
        // LaserBeam.Reset runs only when the laser is showing, just before it is hidden.
        if (laser.activeSelf)
        {
            laser.GetComponent<LaserBeam>().Reset();
            laser.SetActive(false);
        }

        bulletSpread.SetActive(false);
        UIManager.Instance.DeactiveCountDownItem();
        UIManager.Instance.SetHealthBarPlayPanel();
    }

    public void OnStart()
    {
        gameObject.SetActive(true);
        anim.SetTrigger("reset");
        transform.position = pointBornPlayer.position;
        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            HPmax = 10;
        }
        else
        {
            HPmax = 1;
        }

        preHP                   = HPmax;
        // A fresh run starts at gun level 1, which SetShoot below turns into the matching gun set.
        lv = 1;
        isAim = false;
        canController = true;

        isShield = false;
        SetShoot();
        SetShield();
        boomItem.SetActive(false);
        if (laser.activeSelf)
        {
            laser.GetComponent<LaserBeam>().Reset();
            laser.SetActive(false);
        }
        bulletSpread.SetActive(false);
        UIManager.Instance.DeactiveCountDownItem();
        UIManager.Instance.SetHealthBarPlayPanel();
        UIManager.Instance.SetScorePlayPanel();
    }


    public void Reset()
    {
        // Clears every timed effect at once. It restores the level guns and hides the shield,
        // spread and laser.
        anim.SetTrigger("reset");
        UIManager.Instance.DeactiveCountDownItem();
        isShield = false;
        isAim = false;
        bulletSpread.SetActive(false);
        if (laser.activeSelf)
        {
            laser.GetComponent<LaserBeam>().Reset();
            laser.SetActive(false);
        }
        SetShoot();
        SetShield();
    }

    public void ResetAim()
    {
        UIManager.Instance.DeactiveCountDownAim();
        // Aim only needs its flag cleared. SetShoot then re-enables the level guns.
        isAim = false;
        SetShoot();
    }

    public void ResetSpread()
    {
        UIManager.Instance.DeactiveCountDownSpread();
        bulletSpread.SetActive(false);
        SetShoot();
    }

    public void ResetLaser()
    {
        UIManager.Instance.DeactiveCountDownLaser();
        if (laser.activeSelf)
        {
            laser.GetComponent<LaserBeam>().Reset();
            laser.SetActive(false);
        }
        SetShoot();
    }

    public void ResetShield()
    {
        UIManager.Instance.DeactiveCountDownShield();
        // Also calls SetShoot, which re-enables the level guns even while spread or laser is still
        // showing.
        isShield = false;
        SetShoot();
        SetShield();
    }

    public void ResetMagnet()
    {
        // Only the UI bar is cleared. The magnet's only state in this class is its timer.
        UIManager.Instance.DeactiveCountDownMagnet();
    }
}
