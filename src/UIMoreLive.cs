/*
 * Continue panel shown when the player dies. It offers a rewarded video for another life, or a
 * cancel button that ends the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMoreLive : MonoBehaviour
{
    public bool isShowVideo;

    public Button btnVideo;
    public Button btnCancel;

    private void OnEnable()
    {
        // While isShowVideo is false, enabling the panel only sets it to true. On every later
        // enable, the panel closes and ends the game on both branches.
        if (isShowVideo)
        {
            if (Advertisements.Instance.IsInterstitialAvailable())
            {
                gameObject.SetActive(false);
                UIManager.Instance.OnGameOver();
            }
            else
            {
                gameObject.SetActive(false);
                UIManager.Instance.OnGameOver();
            }
        }
        else
        {
            isShowVideo = true;
        }
    }

    void Start()
    {
        btnCancel.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            Time.timeScale = 1;
            UIManager.Instance.OnGameOver();
        });

        btnVideo.onClick.AddListener(OnClickVideo);
    }

    /// <summary>
    /// A finished video restores the time scale and revives the player through UIManager. Otherwise
    /// the game ends.
    /// </summary>
    private void Callback(bool complete)
    {
        if (complete)
        {
            Time.timeScale = 1;
            UIManager.Instance.OnMoreLive();
        }
        else
        {
            gameObject.SetActive(false);
            UIManager.Instance.OnGameOver();
        }
    }

    void OnClickVideo()
    {
        // Off Android, the reward is granted at once. On Android with no video ready, nothing is
        // shown. In both cases the panel still closes below.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Advertisements.Instance.IsRewardVideoAvailable())
            {
                Advertisements.Instance.ShowRewardedVideo(Callback);
            }
        }
        else
        {
            Callback(true);
        }

        gameObject.SetActive(false);
    }
}
