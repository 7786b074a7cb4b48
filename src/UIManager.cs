/*
 * Drives the game's screen flow. Menu buttons and game events call its public methods, most of
 * which switch which panels are active, set Time.timeScale and show or hide the bottom banner ad.
 * Settings and best scores persist in PlayerPrefs under "Audio", "IsSetAudio", "Move", "Mode",
 * "ScoreClassic" and "ScoreFreeStyle". Start restores the UI from those keys, and the button
 * handlers write them back. OnStartGame begins a round by resetting the player's power-up flags,
 * the spawners' level and the coin count before activating the spawners. Game over, win, home and
 * restart clear spawned enemies, items and bullets through DestroyGameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UIManager : MonoBehaviour
{
    #region properties

    /// <summary>
    /// Assigned in every Awake, so if more than one UIManager exists, the last one to wake is the
    /// one other scripts reach.
    /// </summary>
    public static UIManager Instance { get; private set; }

    private void Awake()
    {
        // Set in Awake rather than Start so that other components can use Instance from their own
        // Start.
        Instance = this;
    }

    #endregion

    #region components

    /// <summary>
    /// Best-score labels for the two modes, refreshed from PlayerPrefs in Start and again whenever
    /// the high-score panel opens.
    /// </summary>
    public Text scoreClassic;
    public Text scoreFreeStyle;

    /// <summary>
    /// Markers in the option panel showing the saved move mode; every handler that changes "Move"
    /// keeps them in step with touchMove and directMove.
    /// </summary>
    public GameObject touchMoveOptionPanel;
    public GameObject directMoveOptionPanel;
    public GameObject mainPanel;
    public GameObject optionPanel;
    public GameObject highScorePanel;

    public Slider audioSlider;

    public PlaneController player;

    /// <summary>
    /// Both spawners get the same level reset, but only genEnemy_Left.level is read for the level
    /// labels.
    /// </summary>
    public GenEnemy genEnemy_Left;
    public GenEnemy genEnemy_Right;

    public Image healthBar;

    /// <summary>
    /// Power-up countdown bars driven through Image.fillAmount; the Deactive methods hide each one
    /// and leave its fill at 1.
    /// </summary>
    public Image countDownItem;
    public Image countDownAim;
    public Image countDownSpread;
    public Image countDownLaser;
    public Image countDownShield;
    public Image countDownMagnet;

    public Text scoreText;
    public Text levelText;
    public Text scoreTextGameOverPanel;
    public Text levelTextGameOverPanel;
    public Text levelTextPlayPanel;
    public Text LevelObj;
    public Text scoreTextWinPanel;

    /// <summary>
    /// Two sound icons that are always given the same sprite.
    /// </summary>
    public Image sound;
    public Image sound1;

    public GameObject playPanel;
    public GameObject winPanel;
    public GameObject gameOverPanel;
    public GameObject pausePanel;

    /// <summary>
    /// Its Animator's "levelAnim" bool is set true by OnCompleteLevel and set false again by the
    /// pause-restart, home and back handlers.
    /// </summary>
    public GameObject completeLevel;
    public GameObject healthObj;
    public GameObject countDownItemObj;

    public GameObject touchMove;
    public GameObject directMove;

    public GameObject bgLevel;

    public Sprite activeSound;
    public Sprite deactiveSound;

    public GameObject uIMoreLive;

    #endregion

    #region methods
    // Start is called before the first frame update
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so on first launch this branch sets full
        // volume. Without it GetFloat("Audio") would also read 0 and the game would start muted.
        if (PlayerPrefs.GetInt("IsSetAudio") == 0)
        {
            PlayerPrefs.SetFloat("Audio", 1);
            PlayerPrefs.SetInt("IsSetAudio", 1);
        }

        // Prepending "" turns the stored int into the label text; a mode with no saved score shows
        // 0.
        scoreClassic.text = "" + PlayerPrefs.GetInt("ScoreClassic");
        scoreFreeStyle.text = "" + PlayerPrefs.GetInt("ScoreFreeStyle");

        // Move 0, which is also the value when the key is unset, selects direct movement; any
        // other value selects touch movement.
        if (PlayerPrefs.GetInt("Move") == 0)
        {
            directMoveOptionPanel.SetActive(true);
            touchMoveOptionPanel.SetActive(false);
            directMove.SetActive(true);
            touchMove.SetActive(false);
        }
        else
        {
            directMoveOptionPanel.SetActive(false);
            touchMoveOptionPanel.SetActive(true);
            directMove.SetActive(false);
            touchMove.SetActive(true);
        }

        // The icon only reflects whether the saved volume is above zero; for example, 0.3 shows
        // the active sprite.
        if (PlayerPrefs.GetFloat("Audio") > 0)
        {
            sound.sprite = activeSound;
            sound1.sprite = activeSound;
        }
        else
        {
            sound.sprite = deactiveSound;
            sound1.sprite = deactiveSound;
        }

        audioSlider.value = PlayerPrefs.GetFloat("Audio");

        #region Ads


        // The banner is requested only when the ad service reports one as available, a check
        // repeated before every ShowBanner here.
        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
        }

        #endregion
    }

    /// <summary>
    /// Starts a fresh round. The player's power-up flags and every countdown bar are cleared first,
    /// so no effect or bar from a previous round carries over. The level and coin count are also
    /// zeroed before the spawners and player are started.
    /// </summary>
    public void OnStartGame()
    {
        //Disable bool checkCountDonw item
        player.isAimCountDown = false;
        player.isSpreadCountDown = false;
        player.isMagnetCountDown = false;
        player.isLaserCountDown = false;
        player.isShieldCountDown = false;
        player.isCountDown = false;

        //Disable Panel countDown Item
        DeactiveCountDownAim();
        DeactiveCountDownSpread();
        DeactiveCountDownItem();
        DeactiveCountDownLaser();
        DeactiveCountDownMagnet();
        DeactiveCountDownShield();

        // Restores normal time, since ShowPausePanel leaves Time.timeScale at 0.
        Time.timeScale = 1;

        //Restart level
        genEnemy_Left.level = 0;
        // Levels are zero-based; 0 is displayed as "Level 1" by SetLevelText.
        genEnemy_Right.level = 0;

        //Restart coin Allow
        player.coin = 0;

        genEnemy_Right.gameObject.SetActive(true);
        genEnemy_Left.gameObject.SetActive(true);


        player.OnStart();

        // Mode 0 is the classic mode (its best score goes to "ScoreClassic") and is the only mode
        // that shows the level background.
        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            bgLevel.SetActive(true);
        }
        else
        {
            bgLevel.SetActive(false);
        }

        playPanel.SetActive(true);
        gameOverPanel.SetActive(false);
        winPanel.SetActive(false);
        pausePanel.SetActive(false);



        // Cleared so the shared Manager treats the round as running again.
        Manager.Instance.isEndGame = false;

        mainPanel.SetActive(false);
        highScorePanel.SetActive(false);
        optionPanel.SetActive(false);

    }

    /// <summary>
    /// Resumes after a round ended without resetting anything. Unlike OnStartGame, the level, coins
    /// and power-up flags are kept; only time, the player, the panels, the end flag and the
    /// spawners are restored.
    /// </summary>
    public void OnContinueGame()
    {
        Time.timeScale = 1;
        player.OnStart();

        playPanel.SetActive(true);
        gameOverPanel.SetActive(false);
        winPanel.SetActive(false);
        pausePanel.SetActive(false);


        mainPanel.SetActive(false);
        highScorePanel.SetActive(false);
        optionPanel.SetActive(false);

        Manager.Instance.isEndGame = false;

        genEnemy_Right.gameObject.SetActive(true);
        genEnemy_Left.gameObject.SetActive(true);

        #region Ads


        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
        }

        #endregion
    }

    /// <summary>
    /// The banner is hidden before any interstitial so the two ads never overlap.
    /// </summary>
    public void OnPauseGame()
    {
        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.HideBanner();
        }

        // On non-Android platforms, or when no interstitial is ready, the pause panel appears
        // immediately.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Advertisements.Instance.IsInterstitialAvailable())
            {
                // ShowPausePanel runs from the ad's completion callback, so time keeps running and
                // the pause panel stays hidden until the interstitial closes.
                Advertisements.Instance.ShowInterstitial(() =>
                {
                    ShowPausePanel();
                });
            }
            else
            {
                ShowPausePanel();
            }
        }
        else
        {
            ShowPausePanel();
        }

    }

    /// <summary>
    /// Setting Time.timeScale to 0 freezes scaled-time updates and physics until a resume, restart
    /// or home handler sets it back to 1.
    /// </summary>
    public void ShowPausePanel()
    {
        Time.timeScale = 0;

        // Calls the player's ShakeCamera component before the panels switch; the player object
        // must carry that component or GetComponent returns null here.
        player.GetComponent<ShakeCamera>().Shake(0.1f, -1);

        playPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        winPanel.SetActive(false);
        pausePanel.SetActive(true);

        mainPanel.SetActive(false);
        highScorePanel.SetActive(false);
        optionPanel.SetActive(false);

    }

    #region Btn in play Panel
    /// <summary>
    /// Continues the current round in place. No panel is changed, and isEndGame is cleared before
    /// the player is revived.
    /// </summary>
    public void OnMoreLive()
    {
        Time.timeScale = 1;
        Manager.Instance.isEndGame = false;
        player.OnMoreLive();
    }

    #endregion

    #region in pause panel

    /// <summary>
    /// Returns from pause without calling player.OnStart, so the player keeps its state and play
    /// continues where it stopped.
    /// </summary>
    public void OnResumeGame()
    {
        Time.timeScale = 1;

        playPanel.SetActive(true);
        gameOverPanel.SetActive(false);
        winPanel.SetActive(false);
        pausePanel.SetActive(false);


        mainPanel.SetActive(false);
        highScorePanel.SetActive(false);
        optionPanel.SetActive(false);

        #region Ads


        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
        }

        #endregion
    }

    /// <summary>
    /// Full restart from level 1. OnStartGame runs first and activates the spawners;
    /// DestroyGameObject then removes whatever was still alive from the previous round.
    /// </summary>
    public void OnRestartGame()
    {
        uIMoreLive.GetComponent<UIMoreLive>().isShowVideo = false;
        Manager.Instance.isEndGame = false;

        //Reset to level 1
        genEnemy_Left.level = 0;
        genEnemy_Right.level = 0;

        OnStartGame();

        DestroyGameObject();



        // The spawners are already active from OnStartGame, so this has no further effect on their
        // state.
        genEnemy_Right.gameObject.SetActive(true);
        genEnemy_Left.gameObject.SetActive(true);

        // Hides any level banner left over from OnCompleteLevel.
        levelText.gameObject.SetActive(false);

        #region Ads


        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
        }

        #endregion
    }

    #endregion

    #region Game Over Panel

    /// <summary>
    /// Follows the same ad sequence as OnPauseGame: hide the banner, then on Android show an
    /// interstitial first when one is ready.
    /// </summary>
    public void OnGameOver()
    {
        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.HideBanner();
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Advertisements.Instance.IsInterstitialAvailable())
            {
                // ShowGameOverPanel is deferred to the interstitial's completion callback; the
                // game-over panel, score save and enemy cleanup happen only after the ad closes.
                Advertisements.Instance.ShowInterstitial(() =>
                {
                    ShowGameOverPanel();
                });
            }
            else
            {
                ShowGameOverPanel();
            }
        }
        else
        {
            ShowGameOverPanel();
        }
    }

    /// <summary>
    /// Ends the round. Time.timeScale is not changed here. Scores are saved through
    /// SetScoreGameOverPanel, and the level line is shown only in classic mode.
    /// </summary>
    public void ShowGameOverPanel()
    {
        uIMoreLive.GetComponent<UIMoreLive>().isShowVideo = false;
        playPanel.SetActive(false);
        gameOverPanel.SetActive(true);
        winPanel.SetActive(false);
        pausePanel.SetActive(false);


        // Cleanup runs before the spawners are deactivated, clearing their children and any active
        // tagged items and bullets.
        DestroyGameObject();

        genEnemy_Right.gameObject.SetActive(false);
        genEnemy_Left.gameObject.SetActive(false);

        SetScoreGameOverPanel();

        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            LevelObj.gameObject.SetActive(true);
            // The label shows the zero-based level plus one; for example, level 4 is shown as 5.
            SetLevelGameOverPanel();
        }
        else
        {
            LevelObj.gameObject.SetActive(false);
        }


        mainPanel.SetActive(false);
        highScorePanel.SetActive(false);
        optionPanel.SetActive(false);

        #region Ads


        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
        }

        #endregion
    }

    #endregion


    #region Win Panel

    /// <summary>
    /// Ends a won round in the same way as game over, but also deactivates the player and records
    /// the score through SetScoreWinPanel.
    /// </summary>
    public void OnWinGame()
    {
        uIMoreLive.GetComponent<UIMoreLive>().isShowVideo = false;
        playPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        winPanel.SetActive(true);
        pausePanel.SetActive(false);

        player.gameObject.SetActive(false);

        DestroyGameObject();

        genEnemy_Right.gameObject.SetActive(false);
        genEnemy_Left.gameObject.SetActive(false);

        player.gameObject.SetActive(false);

        SetScoreWinPanel();

        mainPanel.SetActive(false);
        highScorePanel.SetActive(false);
        optionPanel.SetActive(false);

        #region Ads


        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
        }

        #endregion
    }

    #endregion
    /// <summary>
    /// Triggers the level-complete animation and refreshes both level labels from
    /// genEnemy_Left.level at the moment of the call.
    /// </summary>
    public void OnCompleteLevel()
    {
        completeLevel.GetComponent<Animator>().SetBool("levelAnim", true);

        SetLevelText();
        levelText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Saves a new best only when the coin count strictly beats the stored score for the current
    /// mode. For example, 120 coins over a stored 100 saves 120, while a tie writes nothing. A Mode
    /// other than 0 or 1 updates neither key.
    /// </summary>
    public void SetScoreGameOverPanel()
    {
        scoreTextGameOverPanel.text = "" + player.coin;

        switch (PlayerPrefs.GetInt("Mode"))
        {
            case 0:
                if (player.coin > PlayerPrefs.GetInt("ScoreClassic"))
                {
                    PlayerPrefs.SetInt("ScoreClassic", player.coin);
                }
                break;

            case 1:
                if (player.coin > PlayerPrefs.GetInt("ScoreFreeStyle"))
                {
                    PlayerPrefs.SetInt("ScoreFreeStyle", player.coin);
                }
                break;
        }

    }

    /// <summary>
    /// Toggles mute. Any positive volume, for example 0.4, becomes 0, and 0 becomes 1, so the
    /// earlier slider level is not restored on unmute.
    /// </summary>
    public void PressedButtonSound()
    {
        if (PlayerPrefs.GetFloat("Audio") > 0)
        {
            sound.sprite = deactiveSound;
            sound1.sprite = deactiveSound;
            PlayerPrefs.SetFloat("Audio", 0);
            AudioListener.volume = 0;
        }
        else
        {
            sound.sprite = activeSound;
            sound1.sprite = activeSound;
            PlayerPrefs.SetFloat("Audio", 1);
            AudioListener.volume = 1;
        }

        // Moving the slider to match keeps it consistent with the new saved volume.
        audioSlider.value = PlayerPrefs.GetFloat("Audio");

    }

    /// <summary>
    /// Same effect as PressedTouchButtonOptionPanel except that Time.timeScale is not touched.
    /// </summary>
    public void PressedTouchButton()
    {
        PlayerPrefs.SetInt("Move", 1);

        directMove.SetActive(false);
        touchMove.SetActive(true);
        directMoveOptionPanel.SetActive(false);
        touchMoveOptionPanel.SetActive(true);
    }

    public void PressedDirectButton()
    {
        PlayerPrefs.SetInt("Move", 0);

        directMove.SetActive(true);
        touchMove.SetActive(false);
        directMoveOptionPanel.SetActive(true);
        touchMoveOptionPanel.SetActive(false);
    }

    /// <summary>
    /// Restart from the pause menu. Spawners are stopped, the level is reset and leftovers are
    /// cleared, then time is restored before OnRestartGame rebuilds the round.
    /// </summary>
    public void RestartBtnPausePanel()
    {
        genEnemy_Right.gameObject.SetActive(false);
        genEnemy_Left.gameObject.SetActive(false);

        //Reset to level 1
        genEnemy_Left.level = 0;
        genEnemy_Right.level = 0;

        DestroyGameObject();




        completeLevel.GetComponent<Animator>().SetBool("levelAnim", false);


        Time.timeScale = 1;

        OnRestartGame();

        // Runs after OnRestartGame may have shown the banner, so a restart from pause ends with
        // the banner hidden.
        Advertisements.Instance.HideBanner();
    }

    /// <summary>
    /// Time is restored here as well, though OnRestartGame sets it again through OnStartGame.
    /// </summary>
    public void RestartBtnGameOverPanel()
    {
        Time.timeScale = 1;
        OnRestartGame();
    }

    /// <summary>
    /// Same best-score rule as SetScoreGameOverPanel, writing the coin count to the win panel
    /// instead.
    /// </summary>
    public void SetScoreWinPanel()
    {
        scoreTextWinPanel.text = "" + player.coin;

        switch (PlayerPrefs.GetInt("Mode"))
        {
            case 0:
                if (player.coin > PlayerPrefs.GetInt("ScoreClassic"))
                {
                    PlayerPrefs.SetInt("ScoreClassic", player.coin);
                }
                break;

            case 1:
                if (player.coin > PlayerPrefs.GetInt("ScoreFreeStyle"))
                {
                    PlayerPrefs.SetInt("ScoreFreeStyle", player.coin);
                }
                break;
        }

    }

    /// <summary>
    /// The bar fill is the ratio of preHP to HPmax; Unity clamps Image.fillAmount to the range 0 to
    /// 1. The bar is hidden outside classic mode.
    /// </summary>
    public void SetHealthBarPlayPanel()
    {
        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            healthObj.SetActive(true);
            healthBar.fillAmount = player.preHP / player.HPmax;
        }
        else
        {
            healthObj.SetActive(false);
        }
    }

    public void SetScorePlayPanel()
    {
        scoreText.text = "" + player.coin;
    }

    public void SetLevelText()
    {
        // The zero-based level is shown plus one; for example, level 3 gives "Level 4".
        levelText.text = "Level " + (genEnemy_Left.level + 1);

        // Pads single digits with a leading zero: level 3 gives "04", while level 9 gives "10"
        // with no padding.
        if (genEnemy_Left.level + 1 < 10)
        {
            levelTextPlayPanel.text = "0" + (genEnemy_Left.level + 1);
        }
        else
        {
            levelTextPlayPanel.text = "" + (genEnemy_Left.level + 1);
        }
    }

    public void SetLevelGameOverPanel()
    {
        // Uses the same plus-one mapping as SetLevelText, without padding.
        levelTextGameOverPanel.text = "" + (genEnemy_Left.level + 1);
    }

    #region ActiveCountDownItem

    /// <summary>
    /// Each call shows the bar and sets its fill directly from time, which Unity clamps to the
    /// range 0 to 1; the caller passes the remaining fraction.
    /// </summary>
    public void ActiveCountDownItem(float time)
    {
        countDownItemObj.SetActive(true);
        countDownItem.fillAmount = time;
    }

    public void ActiveCountDownAim(float time)
    {
        countDownAim.gameObject.SetActive(true);
        countDownAim.fillAmount = time;
    }

    public void ActiveCountDownSpread(float time)
    {
        countDownSpread.gameObject.SetActive(true);
        countDownSpread.fillAmount = time;
    }

    public void ActiveCountDownLaser(float time)
    {
        countDownLaser.gameObject.SetActive(true);
        countDownLaser.fillAmount = time;
    }

    public void ActiveCountDownShield(float time)
    {
        countDownShield.gameObject.SetActive(true);
        countDownShield.fillAmount = time;
    }

    public void ActiveCountDownMagnet(float time)
    {
        countDownMagnet.gameObject.SetActive(true);
        countDownMagnet.fillAmount = time;
    }

    #endregion

    #region DeactiveCountDownItem

    /// <summary>
    /// Hiding a bar also resets its fill to full.
    /// </summary>
    public void DeactiveCountDownItem()
    {
        countDownItemObj.SetActive(false);
        countDownItem.fillAmount = 1;
    }

    public void DeactiveCountDownAim()
    {
        countDownAim.gameObject.SetActive(false);
        countDownAim.fillAmount = 1;
    }

    public void DeactiveCountDownSpread()
    {
        countDownSpread.gameObject.SetActive(false);
        countDownSpread.fillAmount = 1;
    }

    public void DeactiveCountDownLaser()
    {
        countDownLaser.gameObject.SetActive(false);
        countDownLaser.fillAmount = 1;
    }

    public void DeactiveCountDownShield()
    {
        countDownShield.gameObject.SetActive(false);
        countDownShield.fillAmount = 1;
    }

    public void DeactiveCountDownMagnet()
    {
        countDownMagnet.gameObject.SetActive(false);
        countDownMagnet.fillAmount = 1;
    }

    #endregion


    #region mainPanel
    public void PressedButtonClassic()
    {
        // Mode is written before OnStartGame because OnStartGame reads it to decide whether to
        // show bgLevel.
        PlayerPrefs.SetInt("Mode", 0);

        OnStartGame();
    }

    public void PressedButtonFreestyle()
    {
        PlayerPrefs.SetInt("Mode", 1);

        OnStartGame();
    }

    /// <summary>
    /// Opens the high-score panel and re-reads both best scores, which may have changed since
    /// Start.
    /// </summary>
    public void PressedButtonHighScore()
    {
        mainPanel.SetActive(false);
        highScorePanel.SetActive(true);
        optionPanel.SetActive(false);

        playPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        winPanel.SetActive(false);
        pausePanel.SetActive(false);

        scoreClassic.text = "" + PlayerPrefs.GetInt("ScoreClassic");
        scoreFreeStyle.text = "" + PlayerPrefs.GetInt("ScoreFreeStyle");


    }

    public void PressedButtonSetting()
    {
        mainPanel.SetActive(false);
        highScorePanel.SetActive(false);
        optionPanel.SetActive(true);

        playPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        winPanel.SetActive(false);
        pausePanel.SetActive(false);


        #region Ads


        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
        }

        #endregion
    }




    #endregion

    /// <summary>
    /// Leaves a round for the main menu. The player is deactivated, leftovers are cleared and the
    /// spawners are stopped. Time is set back to 1 because pause left it at 0.
    /// </summary>
    public void PressedButtonHomePausePanel()
    {
        player.gameObject.SetActive(false);
        DestroyGameObject();
        genEnemy_Right.gameObject.SetActive(false);
        genEnemy_Left.gameObject.SetActive(false);
        levelText.gameObject.SetActive(false);

        completeLevel.GetComponent<Animator>().SetBool("levelAnim", false);

        mainPanel.SetActive(true);
        highScorePanel.SetActive(false);
        optionPanel.SetActive(false);

        playPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        winPanel.SetActive(false);
        pausePanel.SetActive(false);



        Time.timeScale = 1;

        #region Ads


        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
        }

        #endregion
    }

    /// <summary>
    /// Returns to the main menu from the option or high-score panel. Unlike the home handler, it
    /// does not deactivate the player or clear spawned objects.
    /// </summary>
    public void PressedButtonBack()
    {
        mainPanel.SetActive(true);
        highScorePanel.SetActive(false);
        optionPanel.SetActive(false);

        playPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        winPanel.SetActive(false);
        pausePanel.SetActive(false);

        levelText.gameObject.SetActive(false);

        completeLevel.GetComponent<Animator>().SetBool("levelAnim", false);



        Time.timeScale = 1;

        #region Ads


        if (Advertisements.Instance.IsBannerAvailable())
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
        }

        #endregion
    }

    public void PressedTouchButtonOptionPanel()
    {
        PlayerPrefs.SetInt("Move", 1);

        // Restores normal time in case the option panel was reached while the game was frozen.
        Time.timeScale = 1;

        directMoveOptionPanel.SetActive(false);
        touchMoveOptionPanel.SetActive(true);
        directMove.SetActive(false);
        touchMove.SetActive(true);
    }

    public void PressedDirectButtonOptionPanel()
    {
        PlayerPrefs.SetInt("Move", 0);
        Time.timeScale = 1;

        directMoveOptionPanel.SetActive(true);
        touchMoveOptionPanel.SetActive(false);
        directMove.SetActive(true);
        touchMove.SetActive(false);
    }

    /// <summary>
    /// The slider value is saved and used as the volume. A value above 0 shows the active icon;
    /// only exactly 0 shows the muted icon. Both sound icons are updated.
    /// </summary>
    public void ChangeAudioSlider()
    {
        PlayerPrefs.SetFloat("Audio", audioSlider.value);
        AudioListener.volume = PlayerPrefs.GetFloat("Audio");

        if (PlayerPrefs.GetFloat("Audio") > 0)
        {
            sound.sprite = activeSound;
            sound1.sprite = activeSound;
        }
        else
        {
            sound.sprite = deactiveSound;
            sound1.sprite = deactiveSound;
        }
    }

    public void PressButtonRate()
    {
        // Opens the store page built from this app's own Application.identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    /// <summary>
    /// Clears the battlefield. Spawner children are destroyed, tagged items are recycled, and enemy
    /// and player bullets are released back to the shared UbhObjectPool. FindGameObjectsWithTag
    /// returns only active objects, so pooled objects that are already inactive are left alone.
    /// </summary>
    public void DestroyGameObject()
    {
        genEnemy_Right.DestroyAllChildren();
        genEnemy_Left.DestroyAllChildren();

        GameObject[] itemList = GameObject.FindGameObjectsWithTag("Item");
        foreach (GameObject item in itemList)
        {
            item.Recycle();
        }

        GameObject[] enemyBullet = GameObject.FindGameObjectsWithTag("EnemyBullet");
        foreach (GameObject item in enemyBullet)
        {
            UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(item, false);
        }

        GameObject[] bullet = GameObject.FindGameObjectsWithTag("PlayerBullet");
        foreach (GameObject item in bullet)
        {
            UbhSingletonMonoBehavior<UbhObjectPool>.Instance.ReleaseGameObject(item, false);
        }
    }

    #endregion
}
