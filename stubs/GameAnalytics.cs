// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): each event is a log line.
using System;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public class GameAnalytics
    {
        public static event Action<object, bool> onInitialize;

        public static void Initialize()
        {
            Debug.Log("GameAnalytics: initialized");
            onInitialize?.Invoke(new GameAnalytics(), true);
        }
        /// <summary>
        /// This stub only logs, whereas the real SDK records the event and sends it to
        /// GameAnalytics.
        /// </summary>
        public static void NewDesignEvent(string _eventName) => Debug.Log("GameAnalytics: design " + _eventName);
        public static void NewProgressionEvent(GAProgressionStatus _status, string _progression) => Debug.Log("GameAnalytics: progression " + _status + " " + _progression);
    }
}
