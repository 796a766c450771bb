/*
 * Game-specific lifecycle hooks for the BTGameDelegate base, plus the app identifiers and the
 * store-link, share and rate-prompt strings. On first launch it flips the music and sound toggles,
 * grants 20 diamonds and logs an analytics event. Before launch it hands the iOS app id to
 * RateHelper, and after launch it shows a rate prompt on every sixth launch count.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Assertions.Must;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Rolly Vortex game delegate.
/// </summary>
public class RollyVortexGameDelegate : BTGameDelegate {
    public const string iOSAppId = "YOUR_IOS_APP_ID";
    public const string androidPackageName = "YOUR_ANDROID_PACKAGE_NAME";

    public static string iOSLink {
        get {
            return "https://itunes.apple.com/app/idYOUR_IOS_APP_ID";
        }
    }

    public static string GooglePlayLink {
        get {
            return "market://details?id=YOUR_ANDROID_PACKAGE_NAME";
        }
    }

    public static string shareText {
        get {
            return string.Format("This game is awesome! AppStore: {0} , Google Play: {1}", iOSLink, GooglePlayLink);
        }
    }

    public static string RateAlertMessage {
        get {
            return "Do you like the game, would you like to rate us in market ? :>";
        }
    }

    protected override void OnFirstLaunch() {
        AudioManager.ToggleMusic();
        AudioManager.ToggleSound();
        // init money to 20
        PlayerDiamondInfo.AddMoney(20);
        // report analyty event
        AnalyticsHelper.LogEvent("FirstLaunch");
    }

    protected override void OnGameWillLaunch() {
        RateHelper.iOSAppId = iOSAppId;
    }

    protected override void OnGameDidLaunched() {
        // Prompts on launch counts 6, 12, 18 and so on; a count of zero also passes the check.
        if (GameInfo.LaunchTimes % 6 == 0) {
            RateHelper.TryShowRateAlert("How about this game, would you like to rate us in app store? ^_^");
        }
    }
}
