/*
 * Singleton holding the end-of-game flag; on Start it disables multitouch, restores saved volume
 * and logs an OpenGame screen view.
 */
using UnityEngine;

public class Manager : MonoBehaviour
{
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        Input.multiTouchEnabled = false;
        AudioListener.volume = PlayerPrefs.GetFloat("Audio");
        GoogleAnalyticsV4.instance.LogScreen("OpenGame");
    }
    public static Manager Instance { get; private set; }

    public bool isEndGame;
}
