/*
 * Gates video ads behind a ten-minute cooldown, counted from a static last watch time. Before any
 * watch that time is DateTime.MinValue, so the cooldown counts as over. The callback runs only on
 * a Finished result, and callers start the cooldown with SetLastWatchTime.
 */
using System;
using UnityEngine.Advertisements;

public static class UnityAdsHelper {
    static readonly TimeSpan COOLING_DOWN = TimeSpan.FromMinutes(10);
    static DateTime lastWatchTime;

    public static void SetLastWatchTime() {
        lastWatchTime = DateTime.Now;
    }

    public static bool IsCoolingDownOver() {
        return DateTime.Now - lastWatchTime >= COOLING_DOWN;
    }

    public static string GetCoolingDownTime() {
        // One second after a watch this gives 09:59.
        return (lastWatchTime + COOLING_DOWN - DateTime.Now).ToString(@"mm\:ss");
    }

    public static void ShowVideoAd(Action onFinished) {
        if (IsCoolingDownOver()) {
            Advertisement.Show(new ShowOptions { resultCallback = result => { if (result == ShowResult.Finished) onFinished(); } });
        }
    }
}
