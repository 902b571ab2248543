// Stand-in for Unity Analytics (UnityEngine.Analytics): CustomEvent writes the event to Engine.Log as
// "[analytics] name key=value ...", and answers Ok.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Engine.Log.Add("[analytics] " + customEventName + (eventData == null ? "" : " " + string.Join(" ", eventData.Select(kv => kv.Key + "=" + kv.Value))));
            return AnalyticsResult.Ok;
        }
    }
}
