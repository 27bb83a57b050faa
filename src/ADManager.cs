/*
 * Wraps Unity Ads for the game: Init starts the SDK once, the banner shows and hides by placement,
 * and ShowMovieAD plays a skippable or rewarded video with a result callback. Instance makes its
 * own GameObject the first time it is read.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

// Unity Ads: banner and rewarded video
public class ADManager : MonoBehaviour {
    private const string GameID = "YOUR_UNITY_ADS_ID";
    private const string BannerID = "banner";
    private const string RewardedID = "rewardedVideo";
    private const string VideoID = "video";

    private static ADManager MyInstance;

    public static ADManager Instance {
        get {
            // Unity's null check is also true for a destroyed component, so the next read then
            // makes a new one.
            if(MyInstance == null) {
                MyInstance = new GameObject("ADManager").AddComponent<ADManager>();
            }
            return MyInstance;
        }
    }

    public void Init() {
        if(!Advertisement.isInitialized) {
            Advertisement.Initialize(GameID, false);
        }
    }

    public void ShowBannerAD() {
        Advertisement.Banner.Show(BannerID);
    }

    public void HideBannerAD() {
        Advertisement.Banner.Hide();
    }

    public static bool CanSeeAD() {
        // Only the rewarded placement is checked; the skippable video's readiness is not.
        return Advertisement.IsReady(RewardedID);
    }

    // the ad's result goes to Callback; bSkippable picks the skippable video instead of the rewarded one
    public void ShowMovieAD(Action<ShowResult> Callback, bool bSkippable) {
        ShowOptions Options = new ShowOptions();
        Options.resultCallback = Callback;
        Advertisement.Show(bSkippable ? VideoID : RewardedID, Options);
    }
}
