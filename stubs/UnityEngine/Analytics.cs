// Stand-in for the engine's analytics service: custom events are printed with their values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string values = eventData == null || eventData.Count == 0 ? "" : " {" + string.Join(", ", eventData.Select(e => e.Key + ": " + e.Value)) + "}";
            Engine.Print("Analytics: " + customEventName + values);
        }
    }
}
