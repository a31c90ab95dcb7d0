// A plain stand-in for the Umeng analytics SDK (Umeng): an event is written to the log, not sent.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void Event(string eventId)
        {
            Debug.Log("Umeng event: " + eventId);
        }
    }
}
