/*
 * Manages a rewarded video: Awake builds the ad unit with EventRewarded as its reward callback,
 * and Start and RequestRewardedVideo clear isRewarded and load the video. The reward sets
 * isRewarded, and if the static doubleCoinsClicked flag was raised, it clears the flag and asks
 * GameController for the game-over screen.
 */
using UnityEngine;

public class RewardVideoAds : MonoBehaviour
{
    public static RewardVideoAds instance;
    public static bool doubleCoinsClicked;

    public bool isRewarded;
    private AdUnit rewardedVideo;

    void Awake()
    {
        if (instance == null)
            instance = this;
        rewardedVideo = new AdUnit("rewarded video", EventRewarded);
    }

    void Start()
    {
        RequestRewardedVideo();
    }

    public void RequestRewardedVideo()
    {
        isRewarded = false;
        rewardedVideo.Load();
    }

    public bool isAdLoaded()
    {
        return rewardedVideo.IsLoaded();
    }

    public void ShowRewardedVideo()
    {
        rewardedVideo.Show();
    }

    //Video watched: rewarded; double the coins when asked
    void EventRewarded()
    {
        isRewarded = true;
        if (doubleCoinsClicked)
        {
            doubleCoinsClicked = false;
            GameController.instance.ShowGameOverAfterWatchVideo();
        }
    }
}
