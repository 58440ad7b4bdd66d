// Stand-in for the GameAnalytics Unity SDK (GameAnalyticsSDK): nothing is sent; each event is kept in GameAnalytics.Events.
using System.Collections.Generic;
using System.Globalization;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType { Undefined = 0, Source = 1, Sink = 2 }

    public static class GameAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void NewDesignEvent(string eventName) { Add("design:" + eventName); }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Add("design:" + eventName + "=" + eventValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// This stub records any currency and item type, while the real SDK drops resource events
        /// whose currency or item type was not set up.
        /// </summary>
        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Add("resource:" + flowType + ":" + currency + ":" + amount.ToString(CultureInfo.InvariantCulture) + ":" + itemType + ":" + itemId);
        }

        static void Add(string e) { lock (Events) Events.Add(e); }
    }
}
