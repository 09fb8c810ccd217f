// Stand-in for the Umeng analytics and social-share plug-in: nothing is sent; each call is written to the log.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void Event(string eventId) => Debug.Log("Umeng event " + eventId);
    }

    public static class Social
    {
        public static void Share(string text) => Debug.Log("Umeng share " + text);
    }
}
