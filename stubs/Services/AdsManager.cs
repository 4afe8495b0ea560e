// Stand-in for the ad network's rewarded videos. Nothing is shown: a video is reported as watched at once.
public enum VideoAdsResult
{
    Rewarded,
    Skipped,
    Failed
}

public static class AdsManager
{
    // What the callers' flag asks of the ad network is not known; with no video shown it changes nothing.
    public static void ShowRewardedVideo(Callback<VideoAdsResult> onResult, bool flag)
    {
        onResult(VideoAdsResult.Rewarded);
    }

    // Called only when the video was watched: here, at once.
    public static void ShowRewardedVideo(Callback onRewarded, bool flag)
    {
        onRewarded();
    }
}
