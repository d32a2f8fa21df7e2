// Stand-in for UnityEngine.Analytics (Unity Analytics service): no service here, events are dropped.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { AnalyticsDisabled }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) => AnalyticsResult.AnalyticsDisabled;
    }
}
