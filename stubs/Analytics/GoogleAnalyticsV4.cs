// Stand-in for Google Analytics: a scene component that only prints the screens it is told of.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    void Awake() { instance = this; }

    public void LogScreen(string title) { Debug.Log("Analytics: " + title); }
}
