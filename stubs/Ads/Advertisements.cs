// Stand-in for the mobile ads plug-in: there is no ad network here, so no ad is ever available
// and the show/hide calls do nothing.
public enum BannerPosition { BOTTOM }
public enum BannerType { SmartBanner }

public class Advertisements
{
    public static readonly Advertisements Instance = new Advertisements();

    public bool IsBannerAvailable() { return false; }
    public void ShowBanner(BannerPosition position, BannerType type) { }
    public void HideBanner() { }
    public bool IsInterstitialAvailable() { return false; }
    public void ShowInterstitial(System.Action onClosed) { }
    public bool IsRewardVideoAvailable() { return false; }
    public void ShowRewardedVideo(System.Action<bool> onClosed) { }
}
