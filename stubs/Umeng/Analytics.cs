// Stands in for the Umeng analytics SDK (Umeng.Analytics): prints each call it is given.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        public static void Start()
        {
            Debug.Log("[Umeng] start");
        }

        // Switches the SDK's own debug log; the stand-in prints its record either way.
        public static void SetLogEnabled(bool value)
        {
        }

        public static void Event(string eventId)
        {
            Debug.Log("[Umeng] event " + eventId);
        }

        public static void Event(string eventId, string label)
        {
            Debug.Log("[Umeng] event " + eventId + " label=" + label);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Debug.Log("[Umeng] event " + eventId + " " + FormatAttributes(attributes));
        }

        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
        {
            Debug.Log("[Umeng] event " + eventId + " " + FormatAttributes(attributes) + " value=" + value);
        }

        protected static string FormatAttributes(Dictionary<string, string> attributes)
        {
            return "{" + string.Join(", ", attributes.Select(kv => kv.Key + "=" + kv.Value)) + "}";
        }
    }
}
