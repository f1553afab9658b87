// Stand-in for the publisher's ad and analytics SDK (Wb) and for Umeng analytics: events are logged.
// No ad network exists here: an ad is ready only when a test's own call sets adReady.
using System;
using UnityEngine;

namespace Wb
{
    public class ADManager
    {
        public static ADManager Instance = new ADManager();
        public bool adReady;

        public bool IsAdReady(string placement) => adReady;
        public void OpenAd(string placement, Action<bool> onClosed) => onClosed(adReady);
    }

    public class TjManager
    {
        public static TjManager Instance = new TjManager();

        public void TJCustomEvent(string eventName, string value) => Debug.Log("TJ " + eventName + " " + value);
    }
}

public class UmengAnalytics
{
    public static UmengAnalytics instance = new UmengAnalytics();

    public void LevelEnter(int level) => Debug.Log("Umeng LevelEnter " + level);
}
