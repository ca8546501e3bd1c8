// Stand-in for the Google Analytics plug-in (a service): each call writes a line instead of a hit.
using UnityEngine;

namespace SA.Analytics.Google
{
    public class Client
    {
        public void StartSession() { Debug.Log("analytics: session started"); }

        public void SendScreenHit(string screenName) { Debug.Log("screen: " + screenName); }
    }

    public class Manager
    {
        public static Client Client { get; } = new Client();
    }
}
