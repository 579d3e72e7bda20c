// Stand-in for the GameAnalytics SDK (the analytics service): no network. Events are printed as they would be
// sent; progression events go through the project's own GA_Progression.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        /// <summary>
        /// This stub only logs. The real SDK queues the design event and sends it to the
        /// GameAnalytics servers.
        /// </summary>
        public static void NewDesignEvent(string eventName) { Debug.Log("GA design " + eventName); }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
        {
            Events.GA_Progression.NewEvent(progressionStatus, progression01, null);
        }
    }
}

namespace GameAnalyticsSDK.Wrapper
{
    public static class GA_Wrapper
    {
        public static void AddProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02,
            string progression03, IDictionary<string, object> fields)
        {
            Debug.Log("GA progression " + progressionStatus + " " + string.Join(":", progression01, progression02, progression03).TrimEnd(':'));
        }

        public static void AddProgressionEventWithScore(GAProgressionStatus progressionStatus, string progression01, string progression02,
            string progression03, int score, IDictionary<string, object> fields)
        {
            AddProgressionEvent(progressionStatus, progression01, progression02, progression03, fields);
            Debug.Log("GA score " + score);
        }
    }
}
